/*
 * Shows a fixed set of abstract fields as a four-column grid (field number, field name, code,
 * rationale) and fills an embedded HTML template from it, saved either as an HTML file or as a
 * Word document. RebuildTable stores the session and replacement values and calls GenerateTable.
 * GenerateTable clears the grid, adds the rows in a set order and records the indices of the site,
 * histology, schema, SSF1 and SSF25 rows. ExportToHTML and ExportToWord read those indices, plus
 * every row's code and rationale cells, and put the values in place of placeholder tokens in the
 * template. ResetGrid runs GenerateTable again from the stored values, so RebuildTable must have
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Net;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;

namespace AbstractFormGenerator
{
    /// <summary>
    /// This is the user control used to display the Abstract Form Generator field data
    /// </summary>
    public class AbstractFormGeneratorGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Key in valuesToReplace whose value GenerateTable shows on the schema row.
        /// </summary>
        public const string SCHEMA_NAME = "Schema";
        /// <summary>
        /// Prefix of the site-specific factor keys and labels, SSF1 to SSF25. The exports strip it
        /// from the labels again, so "SSF3  x" ends up as "x".
        /// </summary>
        public const string CS_SITE_SPEC = "SSF";
        /// <summary>
        /// Columns are fixed as field number, field name, code, rationale. The exports read cells
        /// 1, 2 and 3 by position, so the columns must stay in this order.
        /// </summary>
        private DataGridView dataGridView;
        private System.ComponentModel.Container components = null;
        private DataGridViewTextBoxColumn columnFieldNum;
        private DataGridViewTextBoxColumn columnFieldName;
        private DataGridViewTextBoxColumn columnCode;
        private DataGridViewTextBoxColumn columnRationaleDocumentation;
        /// <summary>
        /// Kept with gSession so ResetGrid can rebuild without new arguments. The reference is
        /// stored, not copied, so later changes to the caller's dictionary appear on the next
        /// rebuild.
        /// </summary>
        private Dictionary<string, string> gValuesToReplace;
        private AbstractTableGeneratorSession gSession;
        /// <summary>
        /// Row indices recorded by GenerateTable and used by the exports to find the site,
        /// histology, schema and SSF rows. They stay 0 until a table has been built.
        /// </summary>
        private int giHistRow;
        private int giSiteRow;
        private int giSchemaRow;
        private int giSSF1Row;
        private int giSSF25Row;
        /// <summary>
        /// Set at the end of construction, after the grid is built. ExportToHTML writes its
        /// failures here.
        /// </summary>
        private ILog gLog;

        /// <summary>
        /// This will create the control and build the field/code grid
        /// </summary>
        public AbstractFormGeneratorGrid(AbstractTableGeneratorSession session, Dictionary<string, string> valuesToReplace)
        {
            // Set only after every step succeeds. If any step throws, the finally block disposes
            // the half-built control before the exception leaves the constructor.
            bool bFinish = false;

            try
            {
               // Call initialize.
               InitializeComponent();

               // Builds field/value grid.
               RebuildTable(session, valuesToReplace);

               // Configure logger.
               BasicConfigurator.Configure(Utils.CreateLog());
               // Once log4net is pointed at the shared file appender from Utils.CreateLog, the
               // logger is named after the declaring type, found through reflection.
               gLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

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
        /// This will create a default control
        /// </summary>
        public AbstractFormGeneratorGrid()
        {
            // Builds an empty grid with no session. RebuildTable must be called before
            // ExportToHTML, ExportToWord or ResetGrid: the exports look up rows that do not exist
            // yet, and ResetGrid would call into a null session.
            bool bFinish = false;

            try
            {
               // Call initialize.
               InitializeComponent();

               // Configure logger.
               BasicConfigurator.Configure(Utils.CreateLog());
               gLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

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
        /// This will build or rebuild the field/value grid.
        /// </summary>
        public void RebuildTable(AbstractTableGeneratorSession session, Dictionary<string, string> valuesToReplace)
        {
            // Stored first so ResetGrid can regenerate the same table later.
            gValuesToReplace = valuesToReplace;
            gSession = session;
            GenerateTable(gSession, gValuesToReplace);
        }

        /// <summary>
        /// This will write the field/value data as an HTML file
        /// </summary>
        public void ExportToHTML(String sFileName)
        {
            string sTextContent = null;
            int iCount;
            String sSSF;
            StreamReader readStream;
            StreamWriter writeStream;
            Stream strm = null;
            string resource = null;
            string sCodeToken;
            string sRationaleToken;
            readStream = null;
            writeStream = null;
            sTextContent = null;
            sSSF = null;
            sRationaleToken = null;
            sCodeToken = null;

            // Get abstract HTML template from embedded resource.
            resource = "template.html";
            // The template is the embedded resource template.html. A missing resource throws
            // FileNotFoundException here, before the try, so that error is neither logged nor
            // wrapped.
            Assembly oAssembly = Assembly.GetExecutingAssembly();
            strm = oAssembly.GetManifestResourceStream(resource);
            if (strm == null)
            {
               throw new FileNotFoundException("Cannot find template file :(", resource);
            }

            try
            {
               // Read/Write template and export to HTML file.
               readStream = new StreamReader(strm);
               // StreamWriter creates sFileName, or empties an existing file, as soon as it opens,
               // which happens before the template is read.
               writeStream = new StreamWriter(sFileName);

               // Read embedded resource into string.
               sTextContent = readStream.ReadToEnd();

               // Replace values in loaded template.
               sTextContent = sTextContent.Replace("ssss", dataGridView.Rows[this.giSiteRow].Cells[1].Value.ToString().Replace("Primary Site:", " ").Trim());
               // Each label loses its prefix and is trimmed: "Histology: X1" becomes "  X1" and
               // then "X1". The site and schema rows are handled the same way.
               sTextContent = sTextContent.Replace("yyyy", dataGridView.Rows[this.giHistRow].Cells[1].Value.ToString().Replace("Histology:", " ").Trim());
               sTextContent = sTextContent.Replace("xxxxxxxxxx", dataGridView.Rows[this.giSchemaRow].Cells[1].Value.ToString().Replace("Schema:", " ").Trim());
               // Tokens 01-01 to 24-24 take SSF1 to SSF24 from the 24 rows starting at giSSF1Row.
               // For iCount 2 the token is 03-03, and the row label "SSF3  v" becomes "v".
               for (iCount = 0; iCount < 24; iCount++)
               {
                  sSSF = string.Empty;
                  // Padding to two digits keeps tokens from overlapping, since an unpadded 1-1
                  // would also match inside 11-11.
                  if (iCount < 9)
                  {
                     sSSF = "0" + (iCount + 1).ToString() + "-0" + (iCount + 1).ToString();
                  }
                  else
                  {
                     sSSF = ((iCount + 1)).ToString() + "-" + ((iCount + 1)).ToString();
                  }
                  sTextContent = sTextContent.Replace(sSSF, dataGridView.Rows[this.giSSF1Row + iCount].Cells[1].Value.ToString().Replace(CS_SITE_SPEC + (iCount + 1).ToString(), " ").Trim());
               }
               // The SSF25 label is reduced to "Schema Discriminator" or "Not Applicable",
               // depending on which branch GenerateTable took for that row.
               sTextContent = sTextContent.Replace("25-25", dataGridView.Rows[this.giSSF25Row].Cells[1].Value.ToString().Replace("SSF25", " ").Trim());
               // Code and rationale cells hold typed text, so they are HTML-encoded before going
               // into the page. The label values above are inserted as they are.
               sTextContent = sTextContent.Replace("26-26", WebUtility.HtmlEncode(dataGridView.Rows[this.giSSF25Row].Cells[2].Value.ToString()));
               sTextContent = sTextContent.Replace("27-27", WebUtility.HtmlEncode(dataGridView.Rows[this.giSSF25Row].Cells[3].Value.ToString()));
               // Each row i owns two tokens: Zzzz(2i+1) for its code and Zzzz(2i+2) for its
               // rationale. Row 0 fills Zzzz001 and Zzzz002, and row 50 fills Zzzz101 and Zzzz102.
               // Header rows take part as well and fill their tokens with the single space from
               // AddRow.
               for (iCount = 0; iCount < dataGridView.Rows.Count; iCount++)
               {
                  sCodeToken = "Zzzz" + this.Get3DigitStringFromNumber((iCount * 2) + 1);
                  sRationaleToken = "Zzzz" + this.Get3DigitStringFromNumber((iCount * 2) + 2);
                  sTextContent = sTextContent.Replace(sCodeToken, WebUtility.HtmlEncode(dataGridView.Rows[iCount].Cells[2].Value.ToString()));
                  sTextContent = sTextContent.Replace(sRationaleToken, WebUtility.HtmlEncode(dataGridView.Rows[iCount].Cells[3].Value.ToString()));
               }
               writeStream.Write(sTextContent);
            }
            catch (Exception e)
            {
                // log it
                this.gLog.Error("Could not create template.", e);
                // The original exception is logged on the line above. The exception thrown here
                // carries only its message.
                throw new Exception("Could not create template: " + e.Message);
            }
            finally
            {
                // Close files.
                if (readStream != null) readStream.Close();
                // Closing the reader also closes the resource stream it wraps.
                if (writeStream != null) writeStream.Close();
            }
        }

        /// <summary>
        /// This will write the field/value data as a Word document: the HTML template is opened in
        /// Word and filled with ReplaceTextInWordDoc the same way ExportToHTML fills it.
        /// </summary>
        public void ExportToWord(String sFileName)
        {
            int iCount;
            String sSSF;
            // Word interop takes these arguments by ref as object, so the values are boxed into
            // locals first. oFalse tells Close and Quit not to save changes.
            object oFalse = false;
            // Once written, this fixed temp copy of the template is deleted in the finally block,
            // whether or not the export succeeds.
            object oTemplate = Path.Combine(Path.GetTempPath(), "template.html");
            object oFileName = sFileName;
            // The result is saved in Word's document format, whatever extension sFileName has.
            object oFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;
            Microsoft.Office.Interop.Word.Application oWord = null;
            Microsoft.Office.Interop.Word.Document oDoc = null;

            Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("template.html");
            if (strm == null)
            {
               throw new FileNotFoundException("Cannot find template file :(", "template.html");
            }
            // Word opens files only, so the template is written to a temporary file first.
            using (StreamReader readStream = new StreamReader(strm))
               File.WriteAllText((string)oTemplate, readStream.ReadToEnd());

            try
            {
               oWord = new Microsoft.Office.Interop.Word.Application();
               // The tokens are searched in the text of the opened document, not in raw markup, so
               // values go in without the HTML encoding ExportToHTML applies.
               oDoc = oWord.Documents.Open(ref oTemplate);

               ReplaceTextInWordDoc("ssss", dataGridView.Rows[this.giSiteRow].Cells[1].Value.ToString().Replace("Primary Site:", " ").Trim(), oWord, oDoc);
               ReplaceTextInWordDoc("yyyy", dataGridView.Rows[this.giHistRow].Cells[1].Value.ToString().Replace("Histology:", " ").Trim(), oWord, oDoc);
               ReplaceTextInWordDoc("xxxxxxxxxx", dataGridView.Rows[this.giSchemaRow].Cells[1].Value.ToString().Replace("Schema:", " ").Trim(), oWord, oDoc);
               // Same tokens as in ExportToHTML. ToString("00") supplies the padding, so 9 becomes
               // 09-09.
               for (iCount = 0; iCount < 24; iCount++)
               {
                  sSSF = (iCount + 1).ToString("00") + "-" + (iCount + 1).ToString("00");
                  ReplaceTextInWordDoc(sSSF, dataGridView.Rows[this.giSSF1Row + iCount].Cells[1].Value.ToString().Replace(CS_SITE_SPEC + (iCount + 1).ToString(), " ").Trim(), oWord, oDoc);
               }
               ReplaceTextInWordDoc("25-25", dataGridView.Rows[this.giSSF25Row].Cells[1].Value.ToString().Replace("SSF25", " ").Trim(), oWord, oDoc);
               ReplaceTextInWordDoc("26-26", dataGridView.Rows[this.giSSF25Row].Cells[2].Value.ToString(), oWord, oDoc);
               ReplaceTextInWordDoc("27-27", dataGridView.Rows[this.giSSF25Row].Cells[3].Value.ToString(), oWord, oDoc);
               // Each ReplaceTextInWordDoc call is a separate search of the whole document, so
               // with the 51 rows GenerateTable builds, this loop makes 102 of them.
               for (iCount = 0; iCount < dataGridView.Rows.Count; iCount++)
               {
                  ReplaceTextInWordDoc("Zzzz" + this.Get3DigitStringFromNumber((iCount * 2) + 1), dataGridView.Rows[iCount].Cells[2].Value.ToString(), oWord, oDoc);
                  ReplaceTextInWordDoc("Zzzz" + this.Get3DigitStringFromNumber((iCount * 2) + 2), dataGridView.Rows[iCount].Cells[3].Value.ToString(), oWord, oDoc);
               }
               oDoc.SaveAs(ref oFileName, ref oFormat);
            }
            finally
            {
               // Runs even if Word failed to start or to open the file. The null checks skip Close
               // or Quit on objects that were never created.
               if (oDoc != null) oDoc.Close(ref oFalse);
               if (oWord != null) oWord.Quit(ref oFalse);
               // The temp copy is deleted last, so it is not removed while Word still has it open.
               File.Delete((string)oTemplate);
            }
        }

        /// <summary>
        /// This returns a 3 digit string for a given number. Only up to 3 digit numbers are
        /// handled. 1 digit numbers will have two zeros added and 2 digit numbers will have one 
        /// zero added.
        /// </summary>
        private String Get3DigitStringFromNumber(int iNum)
        {
            String sNum = null;

            sNum = string.Empty;
            // Add the 0s and come up with a 3 digit string.
            if (iNum < 10)
            {
                // 7 gives 007, 42 gives 042 and 101 stays 101. A number of four or more digits
                // comes back whole. Fixed width matters to the exports: unpadded, replacing Zzzz1
                // would also hit the start of Zzzz10 to Zzzz19.
                sNum = "00" + iNum.ToString();
            }
            else if (iNum < 100)
            {
                sNum = "0" + iNum.ToString();
            }
            else
            {
                sNum = iNum.ToString();
            }

            return sNum;
        }

        /// <summary>
        /// This will reset the field/code grid.
        /// </summary>
        public bool ResetGrid()
        {
            // Regenerate the grid.
            GenerateTable(gSession, gValuesToReplace);
            // Always returns true. GenerateTable clears every row first, so any codes and
            // rationale typed into the grid are lost.
            return true;
        }

        /// <summary>
        /// This function will add a new row to the grid
        /// </summary>
        private int AddRow(int iFieldNum, string sFieldName, bool merge)
        {
            int iCell;
            string[] sRowValues = null;
            sRowValues = new string[4];
            iCell = 0;
            // Returns the index from Rows.Add, which GenerateTable keeps for the rows the exports
            // look up.
            int iAddedRow = -1;

            // Header rows ignore iFieldNum: the label is upper-cased, the number cell is left
            // blank, and the row is yellow, bold and read-only so nothing can be typed into it.
            if (merge)
            {
                sRowValues[iCell++] = " ";
                sRowValues[iCell++] = sFieldName.ToUpper();
                sRowValues[iCell++] = " ";
                sRowValues[iCell++] = " ";
                iAddedRow = dataGridView.Rows.Add(sRowValues);
                System.Drawing.Color rowColor = System.Drawing.Color.Yellow;
                dataGridView.Rows[iAddedRow].DefaultCellStyle.BackColor = rowColor;
                dataGridView.Rows[iAddedRow].DefaultCellStyle.Font = new Font("Arial", 9, FontStyle.Bold);
                dataGridView.Rows[iAddedRow].ReadOnly = true;
            }
            else
            {
                // -1 marks an unnumbered row, such as the schema row, and leaves the number cell
                // blank.
                if (iFieldNum == -1)
                {
                    sRowValues[iCell++] = " ";
                }
                else
                {
                    sRowValues[iCell++] = iFieldNum.ToString();
                }
                sRowValues[iCell++] = sFieldName;
                // Code and rationale start as a single space. If the user edits nothing, that
                // space is what the exports write for the row.
                sRowValues[iCell++] = " ";
                sRowValues[iCell++] = " ";
                iAddedRow = dataGridView.Rows.Add(sRowValues);
            }

            return iAddedRow;
        }

        /// <summary>
        /// This function will generate the grid of ssf fields with code values if codes 
        /// exist (i.e. they exist and are entered on the edit views).
        /// </summary>
        private void GenerateTable(AbstractTableGeneratorSession session, Dictionary<string, string> valuesToReplace)
        {
            int iFieldNum;
            int iCell;
            string[] sRowValues;
            int iCount;
            string sSiteSpecificFactor = null;
            sRowValues = null;

            // Remove all rows
            dataGridView.Rows.Clear();

            // First field is always 1
            iFieldNum = 0;

            // Add ID
            iFieldNum = iFieldNum + 1;
            // Only numbered rows advance the count. Header rows reuse the current number without
            // showing it, and the schema row passes -1, so SSF1 is field 23 and SSF25 is field 47.
            AddRow(iFieldNum, "ID: ", false);

            // Add cancer identification
            AddRow(iFieldNum, "CANCER IDENTIFICATION", true);

            // Add primary site
            iFieldNum = iFieldNum + 1;
            // The site row shows the item's display text and the histology row its code. These
            // recorded indices are what the exports depend on.
            giSiteRow = AddRow(iFieldNum, "Primary Site: " + session.GetSiteItem().GetDisplay(), false);

            // Add histology
            iFieldNum = iFieldNum + 1;
            giHistRow = AddRow(iFieldNum, "Histology: " + session.GetHistItem().GetCode(), false);

            // Add schema
            giSchemaRow = AddRow(-1, "Schema: " + valuesToReplace[SCHEMA_NAME], false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Behavior", false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Grade", false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Grade system type", false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Grade value", false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Lymph-vascular invasion", false);

            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Class of Case", false);

            AddRow(iFieldNum, "STAGE OF DISEASE AT DIAGNOSIS", true);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets at Dx – Bone", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets at Dx – Lung", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets at Dx – Liver", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets at DX – Brain", false);
                                 
            AddRow(iFieldNum, "COLLABORATIVE STAGING", true);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Tumor Size", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Extension", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Tumor Size/Ext Eval", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Lymph Nodes", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Lymph Nodes Eval", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Regional Nodes Positive", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "Regional Nodes Examined", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets at Dx", false);
            iFieldNum = iFieldNum + 1;
            AddRow(iFieldNum, "CS Mets Eval", false);

            // Add site specific factors
            for (iCount = 1; iCount <= 24; iCount++)
            {
               // valuesToReplace must hold SSF1 to SSF24 as well as Schema. A missing key throws
               // KeyNotFoundException and leaves the grid half built.
               sSiteSpecificFactor = CS_SITE_SPEC + iCount.ToString();

               iFieldNum = iFieldNum + 1;
               // Two spaces separate the key from its value. The exports later strip the key and
               // trim, leaving only the value.
               AddRow(iFieldNum, sSiteSpecificFactor + "  " + valuesToReplace[sSiteSpecificFactor], false);
            }

            // Add SSF25
            sRowValues = new string[4];
            iCell = 0;
            // A discriminator code of two or more characters after trimming counts as present. A
            // blank or one-character code gives the Not Applicable row.
            if (session.GetDiscrimItem().GetCode().Trim().Length > 1)
            {
                iFieldNum = iFieldNum + 1;
                sRowValues[iCell++] = iFieldNum.ToString();
                sRowValues[iCell++] = CS_SITE_SPEC + "25" + "  Schema Discriminator";
                sRowValues[iCell++] = session.GetDiscrimItem().GetCode();
                sRowValues[iCell++] = session.GetDiscrimItem().GetDescription();
                // Unlike other rows, this one is filled at once with the discriminator's code and
                // description in the code and rationale cells.
                giSSF25Row = dataGridView.Rows.Add(sRowValues);
            }
            else
            {
                iFieldNum = iFieldNum + 1;
                sRowValues[iCell++] = iFieldNum.ToString();
                sRowValues[iCell++] = CS_SITE_SPEC + "25" + "  Not Applicable";
                sRowValues[iCell++] = " ";
                sRowValues[iCell++] = " ";
                giSSF25Row = dataGridView.Rows.Add(sRowValues);
            }

            // SSF1 to SSF24 are the 24 rows just before SSF25, so SSF1 sits 24 rows up; with the
            // layout above, that is row 26 of 51. Adding a row between them would shift every SSF
            // token in the exports.
            this.giSSF1Row = giSSF25Row - 24;
        }

        /// <summary>
        /// This function replaces text in the given word document
        /// </summary>
        private void ReplaceTextInWordDoc(object sFindText, object sReplaceText,
            Microsoft.Office.Interop.Word.Application oWord, Microsoft.Office.Interop.Word.Document oDoc)
        {
            try
            {
               // Move to the beginning of the document.
               oWord.Selection.SetRange(0, 0);

               // The selection was just collapsed to the document start, so this search begins
               // from the top rather than from where the previous one stopped.
               Module1.ReplaceAll(oWord, sFindText, sReplaceText);
            }
            catch (Exception exc)
            {
               // Passes the failure to ExportToWord, which does not catch it, so its finally block
               // still closes Word and deletes the temp file.
               throw exc;
            }
        }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewColumn[] DataGridViewColumns = null; // For Column Names
            DataGridViewCellStyle dataGridViewCellStyle2 = null;
            DataGridViewCellStyle dataGridViewCellStyle1 = null;
            DataGridViewCellStyle dataGridViewCellStyle = null;
            dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridView = new DataGridView();
            columnFieldNum = new DataGridViewTextBoxColumn();
            columnFieldName = new DataGridViewTextBoxColumn();
            columnCode = new DataGridViewTextBoxColumn();
            columnRationaleDocumentation = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewColumns = new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFieldNum,
            this.columnFieldName,
            this.columnCode,
            this.columnRationaleDocumentation};
            this.dataGridView.Columns.AddRange(DataGridViewColumns);
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Size = new System.Drawing.Size(893, 316);
            this.dataGridView.TabIndex = 0;
            // 
            // columnFieldNum
            // 
            this.columnFieldNum.HeaderText = "Field #";
            this.columnFieldNum.Name = "columnFieldNum";
            this.columnFieldNum.ReadOnly = true;
            this.columnFieldNum.Resizable = DataGridViewTriState.False;
            this.columnFieldNum.Width = 50;
            // 
            // columnFieldName
            // 
            this.columnFieldName.HeaderText = "FieldName";
            this.columnFieldName.Name = "columnFieldName";
            this.columnFieldName.ReadOnly = true;
            this.columnFieldName.Width = 375;
            // 
            // columnCode
            // 
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.columnCode.DefaultCellStyle = dataGridViewCellStyle1;
            this.columnCode.HeaderText = "Code";
            this.columnCode.MaxInputLength = 10;
            this.columnCode.Name = "columnCode";
            // 
            // columnRationaleDocumentation
            // 
            this.columnRationaleDocumentation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.columnRationaleDocumentation.DefaultCellStyle = dataGridViewCellStyle;
            this.columnRationaleDocumentation.HeaderText = "Rationale/Documentation";
            this.columnRationaleDocumentation.MaxInputLength = 1000;
            this.columnRationaleDocumentation.Name = "columnRationaleDocumentation";
            // 
            // AbstractTableGeneratorGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "AbstractTableGeneratorGrid";
            this.Size = new System.Drawing.Size(893, 316);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Dispose of form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing, base.Dispose runs from the finally block even if disposing
            // components throws. On the finalizer path, only the base class is called.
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
