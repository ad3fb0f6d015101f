using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Xml.XPath;
using AbstractFormGenerator;

namespace AbstractFormGenerator
{
    /// <summary>
    /// This dialog will display an HTML file. You can pass values to be replaced in the HTML doc.
    /// </summary>
    public class HtmlForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This function takes the embedded file (which is a .html file), reads it, replaces any string passed in stringsToReplace, and uses it
        /// as the document text of the webbrowser
        /// </summary>
        public HtmlForm(string sTitle, Stream htmlStream, Size size, Dictionary<string, string> stringsToReplace)
        {
            string sContent;
            string sKey;
            // Read the stream from the embedded file.
            // Open the file using StreamReader.
            StreamReader file = null;
            sContent = null;
            sKey = null;

            // Dispose runs only when construction did not finish; the exception still reaches the
            // caller.
            Boolean bFinish = false;
            try
            {
               // Call initialize.
               this.InitializeComponent();

               // Initialize string.
               if (sTitle.Trim().Length > 0)
               {
                  // A blank or whitespace title keeps the form's existing text. A null title
                  // throws at Trim.
                  this.Text = sTitle;
               }

               // The passed size is only a lower bound.
               this.MinimumSize = size;
               file = new StreamReader(htmlStream);

               // Get the string.
               try
               {
                  sContent = file.ReadToEnd();

                  // Replace the field values. 
                  foreach (string oEntry in stringsToReplace.Keys)
                  {
                      sKey = oEntry;
                      sContent = sContent.Replace(sKey, stringsToReplace[sKey]);
                  }

                  // Add string to browser.
                  this.webBrowser.DocumentText = sContent;

               }
               catch (Exception exc)
               {
                  throw exc;
               }
               
               // This completed.
               bFinish = true;
            }
            finally
            {
               // On failure, release resources.
               if (!bFinish) Dispose();
            }
        }

        /// <summary>
        /// This function takes the embedded file (which is a .html file), reads it, and uses it
        /// as the document text of the webbrowser. No string replacement is done.
        /// </summary>
        public HtmlForm(string sTitle, Stream htmlStream, Size size)
        {
            // Read the stream from the embedded file.
            // Open the file using StreamReader.
            StreamReader file = null;

            Boolean bFinish = false;
            try
            {
               // Call initialize.
               this.InitializeComponent();

               // Initialize.
               if (sTitle.Trim().Length > 0)
               {
                  this.Text = sTitle;
               }
               this.MinimumSize = size;
               file = new StreamReader(htmlStream);

               // Get the string and add it to the webbrowser.
               this.webBrowser.DocumentText = file.ReadToEnd();

               // This completed.
               bFinish = true;
            }
            finally
            {
               // On failure, release resources.
               if (!bFinish) Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(144, 234);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(363, 228);
            this.webBrowser.TabIndex = 2;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // HtmlForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(362, 267);
            this.ControlBox = false;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "HtmlForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // ControlBox is false, so this button is the only visible close control. As
            // AcceptButton, it also closes the form on Enter.
            this.Close();
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentText loads asynchronously, so the body exists only once this event fires. It
            // is then painted to match the dialog's gray.
            webBrowser.Document.Body.SetAttribute("bgcolor", "#F0F0F0");
        }

        /// <summary>
        /// Dispose of form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
               try
               {
                  if (this.components != null) this.components.Dispose();
               }
               finally
               {
                  base.Dispose(disposing);
               }
            }
            else
            {
               base.Dispose(disposing);
            }
        }
    }
}
