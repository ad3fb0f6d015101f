// The dialog shown after a save: the message, and Open Folder, Open File and OK buttons.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NaaccrUtilities;

namespace AbstractFormGenerator
{
    public class FileCreatedDialog : Form
    {
        private string gsFileName;

        public FileCreatedDialog(string sMessage, string sFileName)
        {
            gsFileName = sFileName;
            Text = "File Created";
            ClientSize = new Size(460, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = sMessage, Location = new Point(12, 12), Size = new Size(436, 80) });
            AddButton("Open Folder", 12, (s, e) => Open(Path.GetDirectoryName(Path.GetFullPath(gsFileName))));
            AddButton("Open File", 112, (s, e) => Open(gsFileName));
            AcceptButton = AddButton("OK", 373, (s, e) => Close());
        }

        /// <summary>
        /// Opens a file or folder with the system's default program; a failure shows the error box.
        /// </summary>
        private void Open(string sPath)
        {
            try
            {
                csUtils.ShellOpen(sPath);
            }
            catch (Exception ex)
            {
                csGuiUtils.ShowErrorMessageBox(ex, false);
            }
        }

        private Button AddButton(string sText, int iLeft, EventHandler oClick)
        {
            Button oButton = new Button { Text = sText, Location = new Point(iLeft, 105), Size = new Size(90, 23) };
            oButton.Click += oClick;
            Controls.Add(oButton);
            return oButton;
        }
    }
}
