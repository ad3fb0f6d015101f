/*
 * Main window of the generator. The constructor loads cstage.dll through csDll_v2 and fills the
 * site and histology boxes from embedded text resources. Each site or histology change asks the
 * DLL for a schema, rebuilds the discriminator box and shows the schema name. Generate Table hands
 * the chosen schema's table subtitles to the grid control, and Save exports that grid to a Word or
 * HTML file. gDll is shared by every lookup, and giCurrentSchemaNum records which schema the
 * discriminator list was last built for, so the list is rebuilt only when that changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.IsolatedStorage; 
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using CStageTestingFramework;
using CStageTestingFramework.csDllUtilities;
using NaaccrUtilities;
using log4net;
using log4net.Config;

namespace AbstractFormGenerator
{
  public partial class AbstractFormGeneratorForm : Form 
  {
    #region "Local variables"
    /// <summary>
    /// Single DLL wrapper used by every schema, table and code lookup; it is created and loaded in
    /// the constructor before any box is filled, so every other method relies on it being ready.
    /// </summary>
    private csDll gDll;
    private int giShrunkWidth;
    private int giShrunkHeight;
    private int giExpandedWidth;
    private int giExpandedHeight;
    private AbstractTableGeneratorSession goCurrentSession;
    /// <summary>
    /// Schema whose discriminator entries are currently listed; it starts at 0 and is compared in
    /// PopulateSSF25Box to decide whether the list must be rebuilt.
    /// </summary>
    private int giCurrentSchemaNum;

    /// <summary>
    /// Site and histology range lists used by Process_981_982_Discriminator; they are recreated on
    /// every call to that method rather than once.
    /// </summary>
    private csFormatLine gNasopharynx_Site;
    private csFormatLine gNasopharynx_Histology;
    private csFormatLine gEsophagusGEJunction_Site;
    private csFormatLine gEsophagusGEJunction_Histology;
    private csFormatLine gStomach_Site;
    private csFormatLine gStomach_Histology;
    private csFormatLine gPeritoneum_Site;
    private csFormatLine gPeritoneum_Histology;

    private ILog gLog;

    private delegate void update_schema_delegate();
    #endregion

    /// <summary>
    /// Setup order matters here: the DLL must be loaded and both boxes must hold a selected item
    /// before SiteOrHistBoxChanged runs, because that method casts SelectedItem and calls GetCode
    /// on it.
    /// </summary>
    public AbstractFormGeneratorForm()
    {
      InitializeComponent();
      Utils.CreateProgramDir();
      log4net.Config.BasicConfigurator.Configure(Utils.CreateLog());  
      gLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      giShrunkWidth = 200;
      giShrunkHeight = 200;
      giExpandedWidth = Width;
      giExpandedHeight = Height;

      // Save and Clear stay disabled until the first table has been generated successfully.
      ShrinkForm();

      lblTitle.Text = "Abstract Addendum Generator";
      gDll = new csDll_v2();
      // A load failure throws out of the constructor, so the window is never shown without a
      // working DLL.
      if (!gDll.LoadDll("cstage.dll"))
        throw new Exception("Could not load cstage.dll!");
      // The raw version string is reformatted into dotted pairs, as traced at
      // FormatDLLVersionString.
      Text = "Abstract Addendum Generator" + " - CStage Version " + FormatDLLVersionString(gDll.GetVersion());

		  PopulateSiteBox();
		  PopulateHistBox();

		  // Called directly once to build the discriminator list and schema label for the first
		  // site and histology.
		  SiteOrHistBoxChanged();

      // Handlers are attached only after the initial population, so filling the boxes and setting
      // their first selection above does not run the change logic early.
      this.cmbBoxSites.SelectedIndexChanged += new EventHandler(cmbBoxSites_SelectedIndexChanged);
      this.cmbBoxHistologies.SelectedIndexChanged += new EventHandler(cmbBoxHistologies_SelectedIndexChanged);
      this.cmbBoxDiscriminators.SelectedIndexChanged += new EventHandler(cmbBoxDiscriminators_SelectedIndexChanged);
    }

    private void ShrinkForm()
    {
      btnClear.Enabled = false;
      btnSave.Enabled = false;
    }

    private void ExpandForm()
    {
      btnClear.Enabled = true;
      btnSave.Enabled = true;
    }

    /// <summary>
    /// Looks up the schema for the three selected codes and builds the ordered label map the grid
    /// needs. The map has "Schema" first, followed by SSF1 to SSF24. The grid is then rebuilt from
    /// a new session holding the three items and the schema number.
    /// </summary>
    private void PopulateGridView(AbstractTableGeneratorListItem oSite, AbstractTableGeneratorListItem oHist, AbstractTableGeneratorListItem oDisc)
    {
      int iTableNum;
      int iSchemaNum;
      string sSubTitle;

      AbstractTableGeneratorSession oSession = null;
      Dictionary<string, string> oDisplayOrder = null;
      string sKey = null;

      sSubTitle = null;

      //Find the schema number
      iSchemaNum = gDll.GetSchemaNumber(oSite.GetCode(), oHist.GetCode(), oDisc.GetCode());
      // Any number outside 1 to GetNumSchemas means the combination has no schema. The exception
      // is caught by btnGenerateTable_Click, which logs it and shows it.
      if (iSchemaNum < 1 || iSchemaNum > gDll.GetNumSchemas())
        throw(new Exception("Could not find schema for values selected in drop down boxes!"));

      oSession = new AbstractTableGeneratorSession(oSite, oHist, oDisc, iSchemaNum);

      oDisplayOrder = new Dictionary<string, string>();
      oDisplayOrder.Add("Schema", gDll.GetSchemaName(iSchemaNum));
      // Each SSF number is offset by 9 to get the DLL table number, so SSF1 reads table 10 and
      // SSF24 reads table 33.
      for (iTableNum = 1; iTableNum <= 24; iTableNum++)
      {
        sKey = "SSF" + iTableNum;
        sSubTitle = gDll.GetTableSubTitle(iSchemaNum, iTableNum + 9);
        // Blank or whitespace-only subtitles are shown as "Not Applicable" instead of an empty
        // cell.
        if (sSubTitle.Trim().Length < 1)
          sSubTitle = "Not Applicable";
        oDisplayOrder.Add(sKey, sSubTitle);
      }

      this.abstractTableGeneratorGrid.RebuildTable(oSession, oDisplayOrder);
    }

    /// <summary>
    /// Reads the embedded site list, where each line is a code and a description separated by a
    /// tab. Each line becomes an item whose code is the first field and whose display text is the
    /// code and description joined by two spaces. Lines that do not split into exactly two fields
    /// are skipped, and an empty result throws.
    /// </summary>
    private void PopulateSiteBox()
    {
      string[] sLineParts;
      System.IO.StreamReader oSiteList;
      System.IO.Stream oSiteStream;
      string sFilename = null;

      Assembly oAsm = null;
      AbstractTableGeneratorListItem oTempListItem;

      oSiteStream = null;
      oSiteList = null;
      sLineParts = null;
      oTempListItem = null;

      sFilename = "site.list.txt";
      oAsm = Assembly.GetExecutingAssembly();
      oSiteStream = oAsm.GetManifestResourceStream(sFilename);
      if (oSiteStream == null)
        throw(new FileNotFoundException("Cannot find sites file :(", sFilename));
      try
      {
        oSiteList = new System.IO.StreamReader(oSiteStream); 
        while (!oSiteList.EndOfStream)
        {
          sLineParts = oSiteList.ReadLine().Split(new char[] {'\t'});
          if (sLineParts.Length == 2)
          {
            oTempListItem = new AbstractTableGeneratorListItem(sLineParts[1], sLineParts[0], sLineParts[0] + "  " + sLineParts[1]);
            this.cmbBoxSites.Items.Add(oTempListItem);
          }
        }
        // Selecting the first item guarantees SelectedItem is not null for the casts in
        // SiteOrHistBoxChanged.
        if (this.cmbBoxSites.Items.Count >= 1)
          this.cmbBoxSites.SelectedItem = this.cmbBoxSites.Items[0];
        else
          throw(new Exception("No sites found in file!"));
      }
      catch (Exception e)
      {
        throw(e);
      }
      finally
      {
        oSiteList.Close();
      }
    }

    /// <summary>
    /// Reads the embedded histology list. Only lines of exactly four characters are kept, and each
    /// is used as code, description and display text alike. An empty result throws.
    /// </summary>
    private void PopulateHistBox()
    {
      string sLine;
      Assembly oAsm = null;
      string sFilename = null;
      System.IO.StreamReader oHistList;
      System.IO.Stream oHistStream;
      AbstractTableGeneratorListItem oListItem;

      oHistStream = null;
      oHistList = null;
      sLine = null;
      oListItem = null;

      sFilename = "hist.list.txt";
      oAsm = Assembly.GetExecutingAssembly();
      oHistStream = oAsm.GetManifestResourceStream(sFilename);
      if (oHistStream == null)
        throw(new FileNotFoundException("Cannot find hists file :(", sFilename));
      try
      {
        oHistList = new System.IO.StreamReader(oHistStream);
        while (!oHistList.EndOfStream)
        {
          sLine = oHistList.ReadLine();
          if (sLine.Length == 4)
          {
            oListItem = new AbstractTableGeneratorListItem(sLine, sLine, sLine);
            this.cmbBoxHistologies.Items.Add(oListItem);
          }
        }
        if (this.cmbBoxHistologies.Items.Count >= 1)
          this.cmbBoxHistologies.SelectedItem = this.cmbBoxHistologies.Items[0];
        else
          throw(new Exception("No hists found in file!"));
      }
      catch (Exception e)
      {
        throw(e);
      }
      finally
      {
        oHistList.Close();
      }
    }

    /// <summary>
    /// Rebuilds the discriminator box for the chosen site and histology. First it asks the DLL for
    /// a schema using a blank discriminator of three spaces. If that gives a valid schema number,
    /// the box holds a single entry. Otherwise the result is divided by 65536, and the box lists
    /// every usable row of table 34 of that schema after a leading blank entry.
    /// </summary>
    private void PopulateSSF25Box(string sSite, string sHist)
    {
      int iSchemaNum;
      int iTempSchemaNum;
      int iRow;
      string sDesc;
      string sCode;
      string sTempCode = null;
      sCode = null;
      sDesc = null;

      //First see if the site/hist could completely determine the schema
      iTempSchemaNum = gDll.GetSchemaNumber(sSite, sHist, "   ");
      // Valid means within 1 to GetNumSchemas, the same range PopulateGridView checks.
      if (iTempSchemaNum >= 1 && iTempSchemaNum <= gDll.GetNumSchemas())
      {
        // This branch only runs when the schema is found from site and histology alone. The list
        // is reset to the single blank entry unless the 981/982 check below replaces it.
        // The single entry (blank, 981 or 982) depends on site and histology, so it is rebuilt
        // even when the schema stays the same.
        if (iTempSchemaNum != giCurrentSchemaNum || this.cmbBoxDiscriminators.Items.Count <= 1)
        {
          //At this point, the schema number is what would be found from site and hist
          //But there may be a discriminator :(
          giCurrentSchemaNum = iTempSchemaNum;
          this.cmbBoxDiscriminators.Items.Clear();
          this.cmbBoxDiscriminators.Items.Add(new AbstractTableGeneratorListItem("   ", "   ", "   "));
          this.cmbBoxDiscriminators.SelectedItem = this.cmbBoxDiscriminators.Items[0];
          Process_981_982_Discriminator(iTempSchemaNum, sSite, sHist);
        }
      }
      else
      {
        //Check if it's a versioned schema
        iSchemaNum = iTempSchemaNum/65536;
        
        // Here the schema number is the quotient of the division above; for example, a lookup
        // result of 3 * 65536 + 5 gives schema 3. The list is rebuilt only when this differs from
        // the schema already listed.
        if (iSchemaNum != giCurrentSchemaNum)
        {
          this.cmbBoxDiscriminators.Items.Clear();
          giCurrentSchemaNum = iSchemaNum;
          this.cmbBoxDiscriminators.Items.Add(new AbstractTableGeneratorListItem("   ", "   ", "   "));
          // Rows whose second column reads "ERROR" (in any letter case) are skipped. Kept rows use
          // column 1 as the code and the row description as the text.
          for (iRow = 1; iRow <= gDll.GetNumberRowsInTable(iSchemaNum, 34); iRow++)
          {
            sTempCode = gDll.GetCodeString(iSchemaNum, 34, iRow, 2);
            if (sTempCode.ToUpper() != "ERROR")
            {
              sCode = gDll.GetCodeString(iSchemaNum, 34, iRow, 1);
              sDesc = gDll.GetDescriptionString(iSchemaNum, 34, iRow);
              // Newlines in DLL descriptions are replaced by spaces so each entry stays on one
              // line in the combo box.
              sDesc = sDesc.Replace('\n', ' ');
              this.cmbBoxDiscriminators.Items.Add(new AbstractTableGeneratorListItem(sDesc, sCode, sCode + "  " + sDesc));
            }
          }
          // Selected after the loop, so a schema without table-34 rows still has the blank entry chosen.
          this.cmbBoxDiscriminators.SelectedItem = this.cmbBoxDiscriminators.Items[0];
        }
      }
    }

    /// <summary>
    /// Looks up the schema for all three codes and writes its name into the schema label. The label
    /// is left unchanged when the number is negative or the DLL reports no schemas.
    /// DiscriminatorBoxChanged passes false, so the label is set directly; true routes the update
    /// through Invoke on the label.
    /// </summary>
    private void PrintSchemaName(string sSite, string sHist, string sDisc, bool bInvoke)
    {
      string sSchemaName = null;
      int iSchemaNum;

      object[] oParam = null;

      iSchemaNum = gDll.GetSchemaNumber(sSite, sHist, sDisc);
      if (iSchemaNum >= 0 && gDll.GetNumSchemas() != 0)
      {
        sSchemaName = gDll.GetSchemaName(iSchemaNum);
        if (bInvoke)
        {
          oParam = new object[1];
          oParam[0] = sSchemaName;
          this.lblSchemaValue.Invoke(new update_schema_delegate(this.Update), oParam);
        }
        else
        {
          this.lblSchemaValue.Text = sSchemaName;
        }
      }
    }

    private void UpdateSchemaLabel(string sSchema)
    {
      this.lblSchemaValue.Text = sSchema;
    }

    /// <summary>
    /// Shared path for site and histology changes: it rebuilds the discriminator choices first, so
    /// the schema name is then computed from the discriminator that was just selected.
    /// </summary>
    private void SiteOrHistBoxChanged()
    {
      this.PopulateSSF25Box(((AbstractTableGeneratorListItem)this.cmbBoxSites.SelectedItem).GetCode(), ((AbstractTableGeneratorListItem)this.cmbBoxHistologies.SelectedItem).GetCode());
      this.DiscriminatorBoxChanged();
    }

    /// <summary>
    /// Uses the current selection of all three boxes, so it depends on each box having a selected
    /// item.
    /// </summary>
    private void DiscriminatorBoxChanged()
    {
      string sDisc = null;
      sDisc = ((AbstractTableGeneratorListItem)this.cmbBoxDiscriminators.SelectedItem).GetCode();
      this.PrintSchemaName(((AbstractTableGeneratorListItem)this.cmbBoxSites.SelectedItem).GetCode(), ((AbstractTableGeneratorListItem)this.cmbBoxHistologies.SelectedItem).GetCode(), sDisc, false);
    }

    /// <summary>
    /// For schemas found from site and histology alone, checks whether the pair falls into one of
    /// four fixed site and histology range sets. If so, the single discriminator entry is replaced
    /// with code 981 or 982 from the schema's SSF25 table. The tests run in order and the first
    /// match wins. When none match, the blank entry set by PopulateSSF25Box stays.
    /// </summary>
    private void Process_981_982_Discriminator(int iSchemaNumber, string sSite, string sHist)
    {
      //Schema 981
      gNasopharynx_Site = new csFormatLine("110,112,113,118,119", "", "I");
      gNasopharynx_Histology = new csFormatLine("8000-8713, 8800-9136,9141-9582,9700-9701", "", "I");

      gEsophagusGEJunction_Site = new csFormatLine("160", "", "I");
      gEsophagusGEJunction_Histology = new csFormatLine("8000-8152,8154-8231,8243-8245,8247,8248,8250-8934,8940-9136,9141-9582,9700-9701", "", "I");
        
      gStomach_Site = new csFormatLine("163-166,168-169", "", "I");
      gStomach_Histology = new csFormatLine("8000-8152,8154-8231,8243-8245,8247,8248,8250-8934,8940-9136,9141-9582,9700-9701", "", "I");

      gPeritoneum_Site = new csFormatLine("481-482,488", "", "I");
      gPeritoneum_Histology = new csFormatLine("8580-8589,8680-8921,9120-9136,9141-9582,9700-9701", "", "I");

      
      // Site codes are compared without the letter and dot, so for example "C16.0" becomes "160",
      // which matches the site list for code 982.
      sSite = sSite.Replace("C", "");
      sSite = sSite.Replace(".", "");

      //Now check the hist and site fields to see if they belong to 981
      if (this.gNasopharynx_Site.GetIsInFormatLine(sSite) && this.gNasopharynx_Histology.GetIsInFormatLine(sHist))
        FindDiscriminator(iSchemaNumber, "981");
      else if (this.gPeritoneum_Site.GetIsInFormatLine(sSite) && this.gPeritoneum_Histology.GetIsInFormatLine(sHist))
        FindDiscriminator(iSchemaNumber, "981");
      else if (this.gStomach_Site.GetIsInFormatLine(sSite) && this.gStomach_Histology.GetIsInFormatLine(sHist))
        FindDiscriminator(iSchemaNumber, "981");
      //Check schema 982
      else if (this.gEsophagusGEJunction_Site.GetIsInFormatLine(sSite) && this.gEsophagusGEJunction_Histology.GetIsInFormatLine(sHist))
        FindDiscriminator(iSchemaNumber, "982");
    }

    /// <summary>
    /// Looks up the description for the given code in the schema's SSF25 table and makes that code
    /// the only discriminator entry. If no row has a matching code, the description stays null and
    /// the entry is built with the code alone.
    /// </summary>
    private void FindDiscriminator(int iSchemaNumber, string sCode)
    {
      int iRow;
      string sDesc = null;
      // The table number comes from the DLL rather than being fixed, so the same variable may map
      // to different tables in different schemas.
      int iTableNumber = this.gDll.GetTableNumber(Variable.CS_SSF25);
      int iNumRows = gDll.GetNumberRowsInTable(iSchemaNumber, iTableNumber);
      for (iRow = 1; iRow <= iNumRows; iRow++)
      {
        if (sCode == gDll.GetCodeString(iSchemaNumber, iTableNumber, iRow, 1))
        {
          sDesc = gDll.GetDescriptionString(iSchemaNumber, iTableNumber, iRow);
          sDesc = sDesc.Replace("\n", " ");
          break;
        }
      }
      // Clearing and then adding one item replaces the blank entry that PopulateSSF25Box added
      // just before.
      this.cmbBoxDiscriminators.Items.Clear();
      this.cmbBoxDiscriminators.Items.Add(new AbstractTableGeneratorListItem(sDesc, sCode, sCode + " " + sDesc));
      this.cmbBoxDiscriminators.SelectedItem = this.cmbBoxDiscriminators.Items[0];
    }

		/// <summary>
		/// Turns the build date line into long form. The text after the first space is split on '/'
		/// into month, day and year, in that order, and formatted as "MMMM dd, yyyy". Input without
		/// a space or without three numeric parts throws, and the About handler catches and reports
		/// that.
		/// </summary>
		private string CreateDateString(string sDate)
		{
			string[] sDateParts = null;

      char[] cDelim1 = { '/' };
      char[] cDelim2 = { ' ' };

			string sRetString = null;
				
      sDateParts = sDate.Split(cDelim2)[1].Split(cDelim1);

			System.DateTime oDate = new System.DateTime(Convert.ToInt32(sDateParts[2]), Convert.ToInt32(sDateParts[0]), Convert.ToInt32(sDateParts[1]));

			sRetString = oDate.ToString("MMMM dd, yyyy");

			return sRetString;
      
		}


    /// <summary>
    /// Inserts dots after the second and fourth characters of the DLL version, so "020550" becomes
    /// "02.05.50". The input must have at least six characters, and anything after the sixth is
    /// dropped.
    /// </summary>
    private string FormatDLLVersionString(string sVersion)
    {
      StringBuilder oBuilder = null;
      oBuilder = new StringBuilder();
      oBuilder.Append(sVersion[0]);
      oBuilder.Append(sVersion[1]);
      oBuilder.Append(".");
      oBuilder.Append(sVersion[2]);
      oBuilder.Append(sVersion[3]);
      oBuilder.Append(".");
      oBuilder.Append(sVersion[4]);
      oBuilder.Append(sVersion[5]);
      return oBuilder.ToString();
    }

    /// <summary>
    /// Save and Clear are enabled only after the grid has been built without an exception; on
    /// failure the error is logged and shown, and the buttons keep their previous state.
    /// </summary>
    private void btnGenerateTable_Click(object sender, EventArgs e)
    {
      Exception oException = null;

      try
      {
        PopulateGridView((AbstractTableGeneratorListItem)this.cmbBoxSites.SelectedItem, (AbstractTableGeneratorListItem)this.cmbBoxHistologies.SelectedItem, (AbstractTableGeneratorListItem)this.cmbBoxDiscriminators.SelectedItem);
        ExpandForm();
        
      }
      catch (Exception ex)
      {
        oException = ex;
        gLog.Error("Error: ", oException);
        csGuiUtils.ShowErrorMessageBox(oException, false);
      }
    }

    /// <summary>
    /// Only the grid is reset; Save and Clear stay enabled once a table has been generated.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {        
      this.abstractTableGeneratorGrid.ResetGrid();
    }

    
    /// <summary>
    /// Asks for a file name and exports the grid according to its extension. A .doc name is
    /// exported to Word. If that export fails and the user picks "Word Option" in the error dialog,
    /// the same grid is saved as HTML under a name that does not already exist. A .html name is
    /// exported as HTML directly, and any other ending is rejected.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
      string sFilename = null;
      string sBackupFilename = null;
      object oStart;
      object oEnd;
      int i;
      Exception oException;
      WordErrorDialog oWordDialog;
      FileCreatedDialog oDialog;
      Exception oOtherException;

      oDialog = null;
      oOtherException = null;
      sBackupFilename = null;
      oWordDialog = null;
      oException = null;

      try
      {
        // On Linux the dialog does not add the extension itself, so automatic adding is turned off
        // and the extension is appended below instead.
        if (csUtils.GetOSType() == csOSType.Linux)
        {
          saveFileDialog1.AddExtension = false;
        }
        if (DialogResult.OK == this.saveFileDialog1.ShowDialog())
        {
          sFilename = saveFileDialog1.FileName;
          // FilterIndex is 1-based and follows the filter order set in the designer: 1 is the Word
          // filter and 2 is the HTML filter.
          if (csUtils.GetOSType() == csOSType.Linux)
          {
            //Add an extension if the filter index is set (does not auto-add on Linux)
            if (saveFileDialog1.FilterIndex == 1)
            {
              if (!sFilename.EndsWith(".doc"))
                sFilename = sFilename.Insert(sFilename.Length, ".doc");
            }
            else if (saveFileDialog1.FilterIndex == 2)
            {
              if (!sFilename.EndsWith(".html"))
                sFilename = sFilename.Insert(sFilename.Length, ".html");
            }
          }
          // The choice of format rests only on how the final name ends, so a name with any other
          // ending reaches the "Invalid extension." message.
          if (sFilename.EndsWith(".doc"))
          {
            this.Cursor = Cursors.WaitCursor;
            try
            {
              this.abstractTableGeneratorGrid.ExportToWord(sFilename);
              oDialog = new FileCreatedDialog("The abstract has been saved in Word format.  Click “Open Folder” to browse the directory where you saved the file.  Click “Open File” to open the Word file you just saved.  Click “OK” to return to the main screen.", sFilename);
              oDialog.ShowDialog(this);
            }
            catch (Exception ex)
            {
              oException = ex;
              oWordDialog = new WordErrorDialog(oException);
              oWordDialog.ShowDialog();

              // Only this option produces the HTML fallback; any other choice leaves the save
              // abandoned without a file.
              if (oWordDialog.getOptionSelected() == "Word Option")
              {
                //Change the extension to html
                sFilename = sFilename.Substring(0, sFilename.LastIndexOf(".doc")) + ".html";

                //Make sure the file does not already exist
                i = 1;
                sBackupFilename = sFilename;
                // The number is always inserted into the unnumbered name, so it is replaced rather
                // than added to. For example, "report.html" becomes "report(1).html", then
                // "report(2).html", until a free name is found.
                while (File.Exists(sBackupFilename))
                {
                  sBackupFilename = sFilename.Insert(sFilename.LastIndexOf(".html"), "(" + i++ + ")");
                }
                sFilename = sBackupFilename;

                //Actually create the file
                this.abstractTableGeneratorGrid.ExportToHTML(sFilename);
                oDialog = new FileCreatedDialog("The abstract has been saved in HTML format.  Click “Open Folder” to browse the directory where you saved the file.  Click “Open File” to open the HTML file you just saved inside Word.  Click “OK” to return to the main screen.", sFilename);
                oDialog.ShowDialog(this);
              }
            }
          }
          else if (sFilename.EndsWith(".html"))
          {
            // HTML export needs no wait cursor and no fallback; its failures reach the outer
            // catch.
            this.abstractTableGeneratorGrid.ExportToHTML(sFilename);
            oDialog = new FileCreatedDialog("The abstract has been saved in HTML format.  Click “Open Folder” to browse the directory where you saved the file.  Click “Open File” to open the HTML file you just saved (will be opened using your default web browser).  Click “OK” to return to the main screen.", sFilename);
            oDialog.ShowDialog(this);
          }
          else
          {
            // Reached when the name ends in neither .doc nor .html.
            csGuiUtils.ShowErrorMessageBox("Invalid extension.");
          }
        }
      }
      catch (Exception ex)
      {
        oOtherException = ex;
        gLog.Error("Error: ", oOtherException);
        csGuiUtils.ShowErrorMessageBox(oOtherException, false);
      }
      finally
      {
        // Resets the wait cursor set for the Word export, whether the export succeeded, fell back
        // to HTML or threw.
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Site and histology changes share one path so the discriminator list always matches the
    /// current pair.
    /// </summary>
    void cmbBoxSites_SelectedIndexChanged(object sender, EventArgs e)
    {
      SiteOrHistBoxChanged();
    }

    void cmbBoxHistologies_SelectedIndexChanged(object sender, EventArgs e)
    {
      SiteOrHistBoxChanged();
    }

    void cmbBoxDiscriminators_SelectedIndexChanged(object sender, EventArgs e)
    {
      DiscriminatorBoxChanged();
    }

    private void directionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Exception oException = null;
      try
      {
        System.IO.Stream oStream;
        string sHTMLResource = null;

        HtmlForm oHtmlForm = null;
        Assembly oAssembly = null;

        oStream = null;
        oHtmlForm = null;
        oException = null;

        sHTMLResource = "directions.htm";
        oAssembly = Assembly.GetExecutingAssembly();
        oStream = oAssembly.GetManifestResourceStream(sHTMLResource);
        if (oStream == null)
          throw(new FileNotFoundException("Cannot find directions file :(", sHTMLResource));

        Size oDirectionsFormSize = new Size(800, 650);
        oHtmlForm = new HtmlForm("Directions", oStream, oDirectionsFormSize);
        oHtmlForm.Show(this);
      }
      catch (Exception ex)
      {
        oException = ex;
        gLog.Error("Error: ", oException);
        csGuiUtils.ShowErrorMessageBox(oException, false);
      }
    }

    private void aboutAbstractFormGeneratorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Dictionary<string, string> oDictionary = null;
      string sDate = null;
      string sDateResource = null;
      string sHTMLResource = null;
      Exception oException = null;

      Assembly oAssembly = null;
      Assembly oDateAssembly = null;
      System.IO.Stream oStream = null;
      System.IO.Stream oDateStream;
      System.IO.StreamReader oDateReader = null;
      HtmlForm oHtmlForm = null;

      oStream = null;
      sDateResource = null;
      oDateAssembly = null;
      oDateStream = null;
      oDateReader = null;
      sDate = null;
      oDictionary = null;
      oHtmlForm = null;
      oException = null;


      try
      {
        sHTMLResource = "about.htm";
        oAssembly = Assembly.GetExecutingAssembly();
        oStream = oAssembly.GetManifestResourceStream(sHTMLResource);
        if (oStream == null)
          throw(new FileNotFoundException("Cannot find about file :(", sHTMLResource));
        //Get the date we set in the build process
        sDateResource = "dateFile.txt";
        oDateAssembly = Assembly.GetExecutingAssembly();
        oDateStream = oDateAssembly.GetManifestResourceStream(sDateResource);
        if (oDateStream == null)
          throw(new FileNotFoundException("Could not read date file :(", sDateResource));
        oDateReader = new System.IO.StreamReader(oDateStream);
        sDate = oDateReader.ReadLine();
        oDateReader.Close();

        oDictionary = new Dictionary<string, string>();
        oDictionary.Add("build_date", CreateDateString(sDate));
        oDictionary.Add("cs_version", gDll.GetVersion());
        oDictionary.Add("cs_timestamp", gDll.GetTimeStamp());
        oDictionary.Add("app_version", "3.5");
        oDictionary.Add("app_name", "Abstract Addendum Generator");
        oDictionary.Add("dotnet_version", Environment.Version.ToString());

        Size oInfoFormSize = new Size(600, 500);
        oHtmlForm = new HtmlForm("About", oStream, oInfoFormSize, oDictionary);
        oHtmlForm.ShowDialog(this);
      }
      catch (Exception ex)
      {
        oException = ex;
        gLog.Error("Error: ", oException);
        csGuiUtils.ShowErrorMessageBox(oException, false);
      }
    }

    private void emailTechnicalSupportToolStripMenuItem_Click(object sender, EventArgs e)
    {
      csUtils.ShellOpen("mailto:support@registryhelp.example");
    }
    /// <summary>
    /// The log is closed before the form closes; FormClosed also calls Utils.CloseLog for closes
    /// that do not go through this button.
    /// </summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
      Utils.CloseLog();
      this.Close();
    }

    private void openLogToolStripMenuItem_Click(object sender, EventArgs e)
    {
      csUtils.ShellOpen(Utils.GetLogFileName());
    }

    /// <summary>
    /// Runs however the window is closed, including the title bar button.
    /// </summary>
    private void AbstractFormGeneratorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      Utils.CloseLog();
    }
  }
}
