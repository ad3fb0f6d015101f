// The dialog shown when saving through Word fails: the error, and a choice to save as HTML
// instead ("Word Option") or to cancel.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AbstractFormGenerator
{
    public class WordErrorDialog : Form
    {
        private string gsOptionSelected = "Cancel Option";

        public WordErrorDialog(Exception oException)
        {
            Text = "Word Error";
            ClientSize = new Size(460, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "The file could not be saved through Word: " + oException.Message + "\n\nIt can be saved in HTML format instead, which Word can open.", Location = new Point(12, 12), Size = new Size(436, 80) });
            Button oHtml = new Button { Text = "Save as HTML", Location = new Point(12, 105), Size = new Size(110, 23) };
            oHtml.Click += (s, e) => { gsOptionSelected = "Word Option"; Close(); };
            Button oCancel = new Button { Text = "Cancel", Location = new Point(373, 105), Size = new Size(75, 23) };
            oCancel.Click += (s, e) => Close();
            Controls.Add(oHtml);
            Controls.Add(oCancel);
            AcceptButton = oHtml;
            CancelButton = oCancel;
        }

        /// <summary>
        /// "Word Option" when the HTML fallback was chosen, "Cancel Option" otherwise.
        /// </summary>
        public string getOptionSelected()
        {
            return gsOptionSelected;
        }
    }
}
