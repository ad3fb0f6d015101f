using System;
using System.Linq;
using CStageTestingFramework.csNaaccrUtilities;

namespace CStageTestingFramework.csDllUtilities
{
  public class csDll_v1 : csDll
  {
    /// <summary>
    /// Pointer to the loaded native engine instance. Every engine-backed member checks it for null
    /// first and throws before any native call, so a null here means "not loaded or already
    /// released".
    /// </summary>
    protected unsafe csLoadDLL_V1* gDll;

    public csDll_v1()
    {
    }

    /// <summary>
    /// Frees the loaded staging library instance, if any.
    /// </summary>
    private unsafe void ReleaseDll()
    {
      // The null check keeps a second release from passing a stale pointer to the native side.
      // Clearing the field afterwards makes repeated calls harmless.
      if (gDll != null)
        Module1.DeleteV1(gDll, 1u);
      // The field is cleared even when it was already null, so the instance always ends in the
      // "not loaded" state.
      gDll = null;
    }

    /// <summary>
    /// Loads the staging library and creates the version 1 engine object.
    /// </summary>
    /// <returns>False when the staging library cannot be reached.</returns>
    public override bool LoadDll(string sDllPath)
    {
      return LoadDll(sDllPath, null);
    }

    /// <summary>
    /// Loads the staging library and creates the engine object, keeping the path and the version
    /// (null takes the library's own).
    /// </summary>
    public override unsafe bool LoadDll(string sDllPath, string sVersion)
    {
      gDll = csLoadDLL_V1.Create();
      if (gDll == null) return false;
      gsPath = sDllPath;
      gsVersion = sVersion ?? new string(Module1.GetVersionV1(gDll));
      giNumOfSchemas = Module1.GetNumSchemasV1(gDll);
      return true;
    }

    /// <summary>
    /// The version 1 engine keeps no error message: always an empty string.
    /// </summary>
    public override string GetErrorMessage()
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Standard dispose pattern. The native instance is released only on the explicit dispose path,
    /// not from a finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing == true)
      {
        // The try/finally makes the base class dispose even if releasing the native instance
        // throws.
        try
        {
          ReleaseDll();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        // On the finalizer path only the base class is told to clean up, and the native pointer is
        // left alone.
        base.Dispose(false);
      }
    }

    /// <summary>
    /// Calculate staging based upon a passed-in information containing
    /// all relevent staging information.  Stage variables are also
    /// calculated.
    /// </summary>
    /// <param name="dc">The datacard</param>
    /// <returns>An integer value from enumerated type
    /// STAGE_RETURN indicating success or an error.</returns>
    public override unsafe int CalculateStaging(csManagedDataCard dc)
    {
      // Guards the native calls below. Without it, a null engine pointer would reach unmanaged
      // code instead of raising a managed exception.
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      int iReturn;
      // The unmanaged card is 2204 bytes, and this size must match the native card layout exactly.
      // The copy on the next line uses the same byte count.
      datacard_v1* dc_v1 = (datacard_v1*)Module1.@new(2204u);
      Module1.memcpy(dc_v1, this.FillUnManagedDataCard(dc), 2204);
      // The card must be loaded into the engine before the staging call, so that the calculation
      // works on this card's values rather than on whatever the engine held from a previous call.
      Module1.LoadDatacard(gDll, dc_v1);

      // The engine's result code is kept and returned unchanged, with no check here. Callers must
      // compare it against the stage return values themselves.
      iReturn = Module1.CalculateStagingV1(gDll);

      // Copies the computed card back into the managed card, so the stage outputs become visible
      // to callers after the call.
      this.FillManagedDataCard(dc_v1);

      return iReturn;
    }

    /// <summary>
    /// The unmanaged datacard is assumed to have been already filled in by
    /// a call to csInitializeCStageDataCard.  Calculate staging based on the
    /// information set in that datacard (which gets over-written).
    /// </summary>
    /// <returns>An integer value from enumerated type
    /// STAGE_RETURN indicating success or an error.</returns>
    public override unsafe int CalculateStaging()
    {
      // This overload sends no card. It stages whatever values the engine already holds, for
      // example values set earlier through SetVarValue.
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      int iReturn;

      iReturn = Module1.CalculateStagingV1(gDll);

      // Reads the engine's own current card after the calculation, so the managed card reflects
      // the values the engine just computed.
      this.FillManagedDataCard(Module1.GetDatacardV1(gDll));

      return iReturn;
    }

    /// <summary>
    /// Calculate staging based upon a passed-in information containing
    /// all relevent staging information.  Stage variables are also
    /// calculated.  A collection containing both the input and output data
    /// fields is set up as these fields may be used in setting up the NAACCR
    /// file.  The derived fields are utilized to set up the layout.
    /// </summary>
    /// <param name="layoutWithLoadedRecord">A layout with a record loaded that may be used to do the staging</param>
    /// <returns>An integer value from enumerated type
    /// STAGE_RETURN indicating success or an error.</returns>
    public override unsafe int CalculateStaging(csNaaccrLayout layoutWithLoadedRecord, bool fillLayout)
    {
      // Same guard as the other staging paths. A missing engine raises a managed exception before
      // any native call.
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      int iReturn;
      datacard_v1* dc_v1 = (datacard_v1*)Module1.@new(2204u);
      Module1.memcpy(dc_v1, this.FillUnManagedDataCard(layoutWithLoadedRecord), 2204);
      // Here the card pointer is passed directly to the staging call, instead of being loaded
      // first as in the data-card overload.
      iReturn = Module1.CalculateStagingV1(gDll, dc_v1);

      // The managed card is refreshed from the card that was just staged, before the layout is
      // touched.
      this.FillManagedDataCard(dc_v1);

      // Loading the staged card into the engine afterwards means that later calls that read the
      // engine's card, such as GetDatacard or the parameterless CalculateStaging, see this
      // record's results.
      Module1.LoadDatacard(gDll, dc_v1);

      // The record is written back only when the caller asks. Otherwise the layout keeps its
      // original derived fields and only the managed card changes.
      if (fillLayout == true)
        DataCardToNAACCR(base.gDc, layoutWithLoadedRecord);

      return iReturn;
    }

    /// <summary>
    /// Clear all Set Values from the datacard.  (This function is not
    /// used or is not effective and will be removed in future versions.)
    /// </summary>
    public override int ClearTheDataCard()
    {
      // Always returns -1 and touches no card.
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Creates a character buffer containing a listing of schemas,
    /// <schema></schema and table IDs <tableID></tableID> These items are
    /// separated by '^'.  There are also 'td' elements that contain the number of
    /// tables for the schema preceding it.  This function allows an
    /// integrator to determine the current order of schemas and tables.
    /// Within the CStage program schemas an tables must appear in a specific
    /// order.
    /// </summary>
    /// <returns>A pointer to a character a array.</returns>
    public override unsafe string GetAllSchemaIdentifyingInfo()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // Builds a managed copy of the native character string. The result is the '^'-separated list
      // of schema and table identifiers, in the order the engine holds them.
      string sReturn = new string(Module1.GetAllSchemaIdentifyingInfoV1((csLoadDLL*)gDll));
      return sReturn;
    }

    /// <summary>
    /// Get a code string from a table in a schema.  This passed pointer
    /// is a value or set of values usually obtained from a recodes table.
    /// The user in this case can also utilize the
    /// allocate a pointer to a CodeString
    /// function.
    /// </summary>
    /// <param name="iSchemaNumber">The index of the desired schema</param>
    /// <param name="iTableNumber">The index of the table in that schema</param>
    /// <param name="iRowNumber">The number of the row containing the
    /// desired value(s) to get from the table out of that schema</param>
    /// <param name="iColNumber">The number of the column in that table containing
    /// the desired code value from the table represented by the index value
    /// iTableNumber</param>
    /// <returns>A character pointer to a code string.</returns>
    public override string GetCodeString(int iSchemaNumber, int iTableNumber, int iRowNumber, int iColNumber)
    {
      // Always returns an empty string, whatever the arguments.
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves title for a code element from a table located
    /// within a specified schema.
    /// </summary>
    /// <param name="iSchemaNumber">The index of the desried schema</param>
    /// <param name="iTableNumber">The index of the table in that schema</param>
    /// <param name="iCodeColNumber">The column for which to get the retrieve
    /// the description</param>
    public override string GetCodeColumnHeader(int iSchemaNumber, int iTableNumber, int iCodeColNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the data card that has been generated from
    /// the last staging calculation (or an empty card if one has
    /// not been generated).
    /// </summary>
    /// <returns>A pointer to the current data card to the data card.</returns>
    public override unsafe csManagedDataCard GetDatacard()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // Refreshes the shared managed card from the engine before returning it. The same gDc
      // instance is returned on every call, so callers share it.
      this.FillManagedDataCard(Module1.GetDatacardV1(gDll));
      return gDc;
    }

    /// <summary>
    /// Used in the displaying of tables and returns a text
    /// string depending upon which column is passed in as
    /// a parameter.
    /// </summary>
    /// <param name="iSchemaNumber">The index for the desired schema</param>
    /// <param name="iTableNumber">The index for the desired table.</param>
    /// <param name="iRow">The desired column to find the description from</param>
    /// <returns>A pointer to a description string.</returns>
    public override string GetDescriptionString(int iSchemaNumber, int iTableNumber, int iRow)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Used as an aid to displaying table and returns the
    /// text string that is the table column title.
    /// </summary>
    /// <param name="i_index">The index for the desired schema and table output</param>
    /// <returns>A pointer to a description title</returns>
    public override string GetDescriptionColHeader(int iSchemaNumber, int TableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves a recode code value corresponding to the parameter
    /// sKeyValue from any standard recode defined in passed in e_list.
    /// </summary>
    /// <param name="stList">Enumerated type for the recode to be selected</param>
    /// <param name="sKeyValue">Storage value to convert (from key to display
    ///     format)</param>
    /// <returns>A pointer to the string containing the code.</returns>
    public override string GetDisplayCode(int iList, string sStorage_Code)
    {
      return string.Empty;
    }

    /// <summary>
    /// Retrieves whether a code is valid or not
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iFieldNum">Field number on schema's table 11 (3,5,7 0r 9)</param>
    /// <param name="sCode">The code in question</param>
    /// <returns>A boolean determining whether or not the
    /// staging code is a valid site-specific factor or not.</returns>
    public override unsafe bool GetIsCodeValid(int iSchemaNumber, int iFieldNum, string sCode)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // The code text is converted to a character array before the native call. The field number
      // is passed through unchanged.
      bool bReturn = Module1.IsCodeValidV1(gDll, iSchemaNumber, iFieldNum, this.StringToChars(sCode));
      return bReturn;
    }

    /// <summary>
    /// Get the number of schemas set up in the CStage program.
    /// </summary>
    /// <returns>An integer value containing the number of
    /// staging schemas.</returns>
    public override unsafe int GetNumSchemas()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // The count comes directly from the engine without adjustment.
      int iReturn = Module1.GetNumSchemasV1(gDll);
      return iReturn;
    }

    /// <summary>
    /// This function is not currently used and may be removed in
    /// future editions.
    /// </summary>
    /// <param name="iSchemaNumber"></param>
    /// <returns></returns>
    public override int GetNumberSchemaNotes(int iSchemaNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// If not NULL pointer, retrieve 'prettyname' data for the table identified by
    /// i_sch_num and e_variable is sets the tables into a structure in u_csTable
    /// in u_csSchema.  Returns -1 if not successful.
    /// </summary>
    /// <param name="iSchemaNumber">The index for the desired schema.</param>
    /// <returns>Function will return the number of tables for a given schema.</returns>
    public override int GetNumberOfTables(int iSchemaNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Return the number of rows for an output table.
    /// </summary>
    /// <param name="iSchemaNumber">The index for toe desired schema</param>
    /// <param name="iTableNumber">The index for the desired table</param>
    public override int GetNumberRowsInTable(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Retrieves number of notes for a specified table
    /// in a schema.
    /// </summary>
    /// <param name="iSchemaNumber">Index of desired schema</param>
    /// <param name="variable">Table variable desired</param>
    public override int GetNumberTableNotes(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Retrieves number of footnotes for a specified
    /// table in a given schema.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    /// <param name="iTableNumber">Table index</param>
    public override int GetNumberTableFootnotes(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// This function is utilized to determine the current schema.  The site and the histology information
    /// must either be obtained from an existing input file, query table or other source containing appropriate
    /// information.
    /// </summary>
    /// <param name="layoutWithLoadedRecord">A layout with a loaded record holding the site and histology</param>
    /// <returns>The index of the current schema</returns>
    public override unsafe int GetSchemaNumber(csNaaccrLayout layoutWithLoadedRecord)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // The engine takes histology first and site second, which is the reverse of this method's
      // documented order. The property names must match the layout's field names exactly.
      int iReturn = Module1.GetSchemaNumberV1(gDll, this.StringToChars(layoutWithLoadedRecord.GetValueOfProperty("histologyIcdO3")), this.StringToChars(layoutWithLoadedRecord.GetValueOfProperty("primarySite")));
      return iReturn;
    }

    /// <summary>
    /// This function is utilized to determine the current schema.  The site and the histology information
    /// must either be obtained from an existing input file, query table or other source containing appropriate
    /// information.
    /// </summary>
    /// <param name="sSite">C3.0 Site code</param>
    /// <param name="sHist">If applicable, ICD-O-3 histology code</param>
    /// <returns>The index of the current schema</returns>
    public override unsafe int GetSchemaNumber(string sSite, string sHist, string sSSF25)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // Same argument order as the layout overload: histology, then site.
      int iReturn = Module1.GetSchemaNumberV1(gDll, this.StringToChars(sHist), this.StringToChars(sSite));
      return iReturn;
    }

    /// <summary>
    /// Retrieves schema revision date for the iSchemaNumber'th schema and
    /// places it in iDataCard_SchemaRevisionDateIndex'th field of u_csSchema_SchemaRevisionDate.
    /// This is a string of at most 21 characters.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    public override string GetSchemaRevisionDate(int iSchemaNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// If not NULL pointer, retrieve 'site' for the iSchemaNumber'th schema and
    /// places it in iDataCard_SiteIndex'th field of u_csSchema_Site.  This is a string of
    /// at most 73 characters. If null, do nothing.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    public override string GetSchemaTitle(int iSchemaNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves schema subtitle (or 'histology text') for the iSchemaNumber'th
    /// schema and places it in iDataCard_SchemaSubTitleIndex'th field of
    /// u_csSchema_SchemaSubTitle.  This is a string of at most 53 characters.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    public override string GetSchemaSubTitle(int iSchemaNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves text that summarizes (and appears above) the schema for the
    /// iSchemaNumber'th schema.  This is a string of at most 39 characters.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    public override string GetSchemaSiteSummary(int iSchemaNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves a schema note for a specified schema.
    /// </summary>
    /// <param name="iSchemaNumber">Schema index</param>
    /// <param name="iNoteNumber">Schema note number (not used, use 0).  This
    /// function call provides the title (nonolithic) schema note, the other note numbers
    /// are reserved for future use.</param>
    public override string GetSchemaNote(int iSchemaNumber, int iNoteNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Return the value of the iTableNumber'th table identified by e_variable
    /// </summary>
    /// <param name="e_variable">Variable variable with which to id table.</param>
    public override int GetTableNumber(Variable eVariable)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// This function calls the iTableNumber'th table identified by iSchemaNumber.
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    public override string GetTableID(int iSchemaNumber, int iTableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the title ('table title' in CSPH-1) for the iTableNumber'th
    /// table identified by iSchemaNumber
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    public override string GetTableTitle(int iSchemaNumber, int iTableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the column headings patterns for the iTableNumber'th
    /// table identified by iSchemaNumber
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    public override string GetTablePattern(int iSchemaNumber, int iTableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the sub title for the iTableNumber'th
    /// table identified by iSchemaNumber
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    public override string GetTableSubTitle(int iSchemaNumber, int iTableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the desired footnote for a table in a schema.
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    /// <param name="iFootnoteNumber">Footnote number</param>
    /// <returns></returns>
    public override string GetTableFootnote(int iSchemaNumber, int iTableNumber, int iFootnoteNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the currency code for the iTableNumber'th
    /// table identified by iSchemaNumber
    /// </summary>
    /// <param name="iSchemaNumber">Schema number</param>
    /// <param name="iTableNumber">Table number</param>
    public override int GetTableCurrency(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Retrieves notes for a specific table
    /// </summary>
    /// <param name="iSchemaNumber">index desired schema</param>
    /// <param name="iTableNumber">index for desired table</param>
    /// <param name="iNoteNumber">Note number (index within the table)</param>
    public override string GetTableNote(int iSchemaNumber, int iTableNumber, int iNoteNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// Retrieves the date indicative of the last revision for a table in a
    /// specified schema.
    /// </summary>
    /// <param name="iSchemaNumber">The index of the desired schema.</param>
    /// <param name="iTableNumber">The table circuit which to return the revision date</param>
    public override string GetTableRevisionDate(int iSchemaNumber, int iTableNumber)
    {
      string sReturn = string.Empty;
      return sReturn;
    }

    /// <summary>
    /// This returns the 'role' code for the table.  The well known role codes
    /// are defined in the FS 2.0 software interface table based upon the 'pretty name'
    /// for the table.  This is not implemented currently and may have no effect.
    /// </summary>
    public override int GetTableRole(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Returns the desired table usage code for the table.  This
    /// is not implemented currently and may have no effect.
    /// </summary>
    /// <param name="iSchemaNumber">The schema containing the table for which to
    /// return the table usage code</param>
    /// <param name="iTableNumber">The table circuit which to return the table usage</param>
    public override int GetTableUsage(int iSchemaNumber, int iTableNumber)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// A pointer to a time string is returned containing the
    /// time this instance of the run-time DLL for the schema-id
    /// table was compiled.  This provides a quick reference as
    /// to which version of the code was utilized.
    /// </summary>
    /// <returns>A pointer to a time string.</returns>
    public override unsafe string GetTimeStamp()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      string sReturn = new string(Module1.GetTimeStampV1(gDll));
      return sReturn;
    }

    /// <summary>
    /// Returns maximum length of string stored in e_variable in descriptive
    /// variable set.  If not -1, it's the length of the character string excluding
    /// the terminating null character.
    /// </summary>
    /// <param name="e_variable">Enumerated element variable</param>
    public override int GetVarLength(Variable eVariable)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Returns current value of descriptive variable stored in e_variable in descriptive
    /// variable set.  If not NULL pointer, allocates memory on call and must be free'd by
    /// calling program.
    /// </summary>
    /// <param name="e_variable">Enumerated element variable</param>
    public override unsafe string GetVarValue(Variable eVariable)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // The managed variable enum is cast straight to the engine's enum, so both enums must keep
      // the same numeric values.
      string sReturn = new string(Module1.GetVarValueV1(gDll, (csLoadDLL.Variable)eVariable));
      return sReturn;
    }

    /// <summary>
    /// A pointer to a version string is returned to the calling program.  Remember
    /// to free the memory for the double pointer after being finished with it.
    /// </summary>
    /// <returns>A pointer to a character string.</returns>
    public override unsafe string GetVersion()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      string sReturn = new string(Module1.GetVersionV1(gDll));
      return sReturn;
    }

    /// <summary>
    /// This functions sets the value of eVariable within the CStage data set.  This
    /// data set then is processed in the CalculateStaging function to determine stage
    /// variables in respect to one another.
    /// </summary>
    /// <param name="eVariable">Variable variable for the data card</param>
    /// <param name="sFieldValue">String value representing the value of the stored
    /// information appropriate to the data item tag specified by the Variable.
    /// </param>
    public override unsafe void SetVarValue(Variable eVariable, string sFieldValue)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // Relies on the same enum correspondence as GetVarValue. The value is passed as characters,
      // and the engine reads it on the next parameterless CalculateStaging.
      Module1.SetVarValueV1(gDll, (csLoadDLL.Variable)eVariable, this.StringToChars(sFieldValue));
    }

    /// <summary>
    /// Set up CStage schema information by reading data from a schemaid XSD-compliant file.
    /// Throws a custom exception if the XML file is not in the proper format.
    /// </summary>
    /// <param name="sSchemaIDFileName">The name of an XSD-compliant file with schemaid information.  If the file is
    /// named "schemaidinfo.xml" and it is located in the same directory as the CStage runtime library, 
    /// simply pass a zero length string "" for this file name.
    /// </param>
    /// <param name="bLoadDefaults">If set to true, the schema tables and staging algorithms will be read from the
    /// default SchemaIDValuesMain.xml file.  If the current inputs (i.e. naaccrHistologyCode) do not match any of
    /// the fixed inputs for this version (09 edition) only site N/A and histology N/A will be loaded.</param>
    public override unsafe void SetupSchemaIDTable(string sSchemaIDFileName, bool bLoadDefaults)
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      // The file name is passed through as given. Per the summary, an empty string selects the
      // default file next to the runtime library.
      Module1.SetupSchemaIDTableV1(gDll, this.StringToChars(sSchemaIDFileName), bLoadDefaults);
    }

    /// <summary>
    /// Set up CStage schema information by reading data from a schemaid XSD-compliant file.
    /// Throws a custom exception if the XML file is not in the proper format.
    /// </summary>
    /// <param name="sSchemaIDFileName">The name of an XSD-compliant file with schemaid information.  If the file is
    /// named "schemaidinfo.xml" and it is located in the same directory as the CStage runtime library, 
    /// simply pass a zero length string "" for this file name.
    /// </param>
    public override void SetupSchemaIDTable(string sSchemaIDFileName)
    {
      // The single-argument form never loads the default tables.
      SetupSchemaIDTable(sSchemaIDFileName, false);
    }

    /// <summary>
    /// Reloads the DLL's string arrays for the EOD
    /// base variable and the CStage return codes.
    /// </summary>
    public override unsafe void SetBaselineCSValues()
    {
      if (gDll == null) throw new Exception("CStage Dll not loaded.");

      Module1.SetBaselineCSValuesV1(gDll);
    }

    /// <summary>
    /// Many variables are only used by certain staging schema, so sending in the
    /// current schema is necessary.  This call determines whether to pass in a
    /// variable to the CStage DLL or ignore it for processing (and performance)
    /// reasons.
    /// The edition is either CS1 or CS2 currently.
    /// </summary>
    /// <param name="sSchema">The schema (not schemaid, just schema)</param>
    /// <param name="eEdition">The CStage edition to be assumed when processing</param>
    public override void SetSchemaIDInfo(string sSchema, CS_Edition eEdition)
    {
      // Forwards with the last flag false, so this overload always takes the base class's default
      // behaviour for that flag.
      SetSchemaIDInfo(sSchema, eEdition, false);
    }

    /// <summary>
    /// This is called to remove the DLL when the program is finished with it.
    /// </summary>
    public override unsafe void RemoveDll()
    {
      // Same release as ReleaseDll. After this call every engine-backed member throws until a new
      // engine is assigned.
      if (gDll != null)
        Module1.DeleteV1(gDll, 1u);
      gDll = null;
    }

    /// <summary>
    /// Validates a passed in data card identified by reference number.
    /// This function will validate and verify that the input flags, and ssf values
    /// make sense.  The user can determine the max number of acceptable SSFs (and can send in the
    /// array of characters of proper length for size for ssf_flags).  The size of the input_flags
    /// array is currently a defined value and is 25.
    /// </summary>
    /// <param name="iSchemaNumber">The desired index.  This number is returned from a call to
    /// GetSchemaNumber with the appropriate input parameters.</param>
    /// <param name="dc">The data card to validate.</param>
    /// <param name="input_flags">An array of 25 available 32-bit unsigned integers
    /// containing the validated status of flags for the specific schema.</param>
    /// <param name="ssf_flags">An array of 25 available 32-bit unsigned integers
    /// determining which SSF fields contained valid values and which did not.
    /// The index of this array correspondes to the field index of the appropriate SSF</param>
    /// <returns>An integer value from enumerated type
    /// STAGE_RETURN indicating success or an error.</returns>
    public override unsafe int ValidateInputs(int iSchemaNumber, csManagedDataCard dc, uint* input_flags, uint* ssf_flags)
    {
      int iReturn = -1;
      return iReturn;
    }

    /// <summary>
    /// Blank cards for this engine are always created as the V1 card type.
    /// </summary>
    public override csManagedDataCard CreateABlankDataCard()
    {
      csManagedDataCard dc = new csManagedDataCardV1();

      return dc;
    }

    /// <summary>
    /// Copies the engine's derived stage fields into the loaded record. The left-hand names are
    /// layout property names and the right-hand names are card fields. A misspelt name on either
    /// side breaks the mapping for that field.
    /// </summary>
    protected void DataCardToNAACCR(csManagedDataCard dc, csNaaccrLayout layoutWithLoadedRecord)
    {
      // The AJCC 6 T, N and M values are each followed by their descriptor. Both the value and the
      // descriptor come from the same stored card.
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6T", dc.GetValueOfProperty("stor_t"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6TDescriptor", dc.GetValueOfProperty("stor_tdescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6N", dc.GetValueOfProperty("stor_n"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6NDescriptor", dc.GetValueOfProperty("stor_ndescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6M", dc.GetValueOfProperty("stor_m"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6MDescriptor", dc.GetValueOfProperty("stor_mdescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6StageGroup", dc.GetValueOfProperty("stor_ajcc"));
      // Both summary stage values are copied, 1977 and 2000.
      layoutWithLoadedRecord.SetValueOfProperty("derivedSs1977", dc.GetValueOfProperty("stor_ss77"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedSs2000", dc.GetValueOfProperty("stor_ss2000"));
      // The AJCC 7 fields follow the same value-then-descriptor pattern as AJCC 6.
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7T", dc.GetValueOfProperty("stor_ajcc7_t"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7TDescriptor", dc.GetValueOfProperty("stor_ajcc7_tdescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7N", dc.GetValueOfProperty("stor_ajcc7_n"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7NDescriptor", dc.GetValueOfProperty("stor_ajcc7_ndescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7M", dc.GetValueOfProperty("stor_ajcc7_m"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7MDescriptor", dc.GetValueOfProperty("stor_ajcc7_mdescr"));
      layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7StageGroup", dc.GetValueOfProperty("stor_ajcc7_stage"));
      // The engine version held in gsVersion is stamped into the record, so copied results can be
      // traced to the engine build that produced them.
      layoutWithLoadedRecord.SetValueOfProperty("csVersionDerived", gsVersion);
    }

    protected csManagedDataCard FillManagedDataCard(csNaaccrLayout layoutWithLoadedRecord)
    {
      // The shared card is created on first use and then reused, so repeated calls return the same
      // instance.
      if (this.gDc == null) this.gDc = new csManagedDataCardV1();

      return this.gDc;
    }  


    /// <summary>
    /// Copies the engine card into the shared managed card.
    /// </summary>
    protected unsafe csManagedDataCard FillManagedDataCard(datacard_v1* dc_v1)
    {
      return this.FillManagedDataCard((sbyte*)dc_v1);
    }

    /// <summary>
    /// Copies the managed card into a new 2204-byte engine card.
    /// </summary>
    protected unsafe datacard_v1* FillUnManagedDataCard(csManagedDataCard dc)
    {
      return (datacard_v1*)this.FillUnManagedDataCard(dc, sizeof(datacard_v1));
    }

    /// <summary>
    /// Reads the record's staging inputs into the engine card (Module1.ImportLegacyFields) and
    /// returns that card.
    /// </summary>
    protected unsafe datacard_v1* FillUnManagedDataCard(csNaaccrLayout layoutWithLoadedRecord)
    {
      Module1.ImportLegacyFields(gDll, this.StringToChars(layoutWithLoadedRecord.GetDataCard()), false);
      return Module1.GetDatacardV1(gDll);
    }
  }
}
