namespace CStageTestingFramework.csDllUtilities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Version 2.0 C++/C# wrapper for the CStage DLLs, the main interface to 
    ///     the DLL. There will only be one per application.
    ///     Be sure to call Dispose in the caller so that the unmanaged memory
    ///     will be freed.
    /// </summary>
    public class csDll_v2 : csDll
    {
        /// <summary>
        ///     Only csLoadDLL_V2 instance.
        /// </summary>
        protected unsafe csLoadDLL_V2* NativeDll;

        /// <summary>
        ///     Create an instance of the csLoadDLL_V2 class.
        /// </summary>
        public csDll_v2()
            : base()
        {
        }

        /// <summary>
        ///     Load the staging library and create the native object.
        /// </summary>
        /// <param name="sDllPath">Path of the staging library.</param>
        /// <returns>False when the staging library cannot be reached.</returns>
        public override unsafe bool LoadDll(string sDllPath)
        {
            return this.LoadDll(sDllPath, null);
        }

        /// <summary>
        ///     Load the staging library and create the native object, keeping the path and version.
        /// </summary>
        /// <param name="sDllPath">Path of the staging library.</param>
        /// <param name="sVersion">Version stamped into derived records; null takes the library's own.</param>
        /// <returns>False when the staging library cannot be reached.</returns>
        public override unsafe bool LoadDll(string sDllPath, string sVersion)
        {
            this.NativeDll = csLoadDLL_V2.Create();
            if (this.NativeDll == null)
            {
                return false;
            }

            this.gsPath = sDllPath;
            this.gsVersion = sVersion ?? new string(this.NativeDll->GetVersion());
            this.giNumOfSchemas = this.NativeDll->GetNumSchemas_Describe();
            return true;
        }

        /// <summary>
        ///     Gets the last error message of the DLL.
        /// </summary>
        /// <returns>Error message.</returns>
        public override unsafe string GetErrorMessage()
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            return new string(this.NativeDll->GetErrorMessage());
        }

        /// <summary>
        /// Destroy the dll class.
        /// </summary>
        private unsafe void ReleaseNativeDll()
        {
            // Releases the native library object if one is held. The same release step is repeated
            // in RemoveDll, so a maintainer changing one should check the other.
            csLoadDLL_V2* gDll_V2;
            Exception err = null;

            try
            {
                gDll_V2 = NativeDll;

                // A null pointer means no native object was attached, and the release is skipped
                // rather than dereferencing null.
                if (gDll_V2 != null)
                {
                    gDll_V2->Delete(1);
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged, so a failure in the native release reaches
                // Dispose, whose finally block still runs the base disposal.
                err = ex;
                throw err;
            }

        }                     

        /// <summary>
        /// Main calculate staging procedure. Calculate staging from the current data card and place the result in the data card.
        /// </summary>
        /// <returns>
        /// The result code of the staging calculation.
        /// </returns>
        public override unsafe int CalculateStaging()
        {
            // Every entry point that touches the native object checks for null first, so an
            // unloaded library raises a managed exception instead of an access violation.
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            int iRes = this.NativeDll->CalculateStaging_Decsribe();
            // The copy must follow the calculation, or the managed card would not hold the derived
            // values this call produced.
            this.FillManagedDataCard(*Module1.GetDatacardV2(this.NativeDll));

            return iRes;
        }

        /// <summary>
        /// Clear the cached data card.
        /// </summary>
        /// <returns>
        /// The result code returned by the DLL.
        /// </returns>
        public override unsafe int ClearTheDataCard()
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // Only the native cached card is cleared here; the managed copy in gDc keeps its last
            // contents until the next refresh from the native card.
            int iRes = this.NativeDll->ClearCacheDataCard();

            return iRes;
        }

        /// <summary>
        /// Gets the identifying information of all schemas.
        /// </summary>
        /// <returns>
        ///     Schema identifying information.
        /// </returns>
        public override unsafe string GetAllSchemaIdentifyingInfo()
        {
            string strManagedReturn;
            sbyte* pcUnmanagedReturn;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The native string is copied into a managed string, read up to its terminating zero
            // byte and decoded with the system ANSI code page.
            pcUnmanagedReturn = this.NativeDll->GetAllSchemaIdentifyingInfo();
            strManagedReturn = new string(pcUnmanagedReturn);

            return strManagedReturn;
        }

        /// <summary>
        ///     Gets code for schema ith, table jth, row kth, column lth.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <param name="iRowNumber">Row number.</param>
        /// <param name="iColNumber">Column number.</param>
        /// <returns>Code for schema number, table number, row numer, column number.</returns>
        public override unsafe string GetCodeString(int iSchemaNumber, int iTableNumber, int iRowNumber, int iColNumber)
        {
            string sRes;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // Schema, table, row and column indices are passed through unchecked; the native
            // library decides what an out-of-range index returns.
            pcString = this.NativeDll->GetCodeString_Describe(iSchemaNumber, iTableNumber, iRowNumber, iColNumber);

            sRes = new string(pcString);
            return sRes;
        }

        /// <summary>
        ///     Gets the name of the code column.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <param name="iCodeColNumber">Code column number.</param>
        /// <returns>Col header by schema and table and column name.</returns>
        public override unsafe string GetCodeColumnHeader(int iSchemaNumber, int iTableNumber, int iCodeColNumber)
        {
            string sRes;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            sbyte* pStringName = this.NativeDll->GetCodeColumnHeader_Describe(iSchemaNumber, iTableNumber, iCodeColNumber);

            sRes = new string(pStringName);
            return sRes;
        }

        /// <summary>
        ///     Get the data card structure.
        /// </summary>
        /// <returns>Data card structure.</returns>
        public override unsafe csManagedDataCard GetDatacard()
        {
            // Refreshes the managed card from the native card before returning it, so the caller
            // sees the state after the latest native calculation or SetVarValue.
            csManagedDataCard csReturn;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            this.FillManagedDataCard(*Module1.GetDatacardV2(this.NativeDll));

            // The returned object is the gDc field itself, not a new card.
            csReturn = this.gDc;
            return csReturn;
        }

        /// <summary>
        ///     Gets the value of the description for schema i, table j, row k.
        ///     For example, GetDescriptionString(0, XXX, 0) would return the description for row 1 of the first schema for the selected variable.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <param name="iRow">Row number.</param>
        /// <returns>Description.</returns>
        public override unsafe string GetDescriptionString(int iSchemaNumber, int iTableNumber, int iRow)
        {
            string strReturn;
            sbyte* pcUnmanagedString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcUnmanagedString = this.NativeDll->GetDescriptionString_Describe(iSchemaNumber, iTableNumber, iRow);

            strReturn = new string(pcUnmanagedString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the column header for the display values for the descriptor.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="TableNumber">Table number.</param>
        /// <returns>Col header by schema and table.</returns>
        public override unsafe string GetDescriptionColHeader(int iSchemaNumber, int TableNumber)
        {
            string strReturn;
            sbyte* pcUnMangaedString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcUnMangaedString = this.NativeDll->GetDescriptionColHeader_Describe(iSchemaNumber, TableNumber);

            strReturn = new string(pcUnMangaedString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the display code for the given list and storage code.
        /// </summary>
        /// <param name="iList">List number.</param>
        /// <param name="sStorage_Code">Storage code.</param>
        /// <returns>Display code for passed storage code.</returns>
        public override unsafe string GetDisplayCode(int iList, string sStorage_Code)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The storage code is converted to an unmanaged ANSI copy before the native call,
            // which needs a char pointer rather than a managed string.
            pcString = this.NativeDll->GetDisplayCode(iList, this.StringToChars(sStorage_Code));

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets whether the code is valid.
        ///     Returns True if the passed code is valid for the passed field else false.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iFieldNum">Field number.</param>
        /// <param name="sCode">The code to be validated.</param>
        /// <returns>True if code is valid for given field and schema.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool GetIsCodeValid(int iSchemaNumber, int iFieldNum, string sCode)
        {
            bool blnRes;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The native boolean is marshalled as a single byte, which matches the U1 attribute on
            // this method's return value.
            blnRes = this.NativeDll->IsCodeValid_Describe(iSchemaNumber, iFieldNum, this.StringToChars(sCode));
            return blnRes;
        }

        /// <summary>
        ///     Gets the number of schemas.
        /// </summary>
        /// <returns>Number of schemas.</returns>
        public override unsafe int GetNumSchemas()
        {
            int iSchemaNum;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            iSchemaNum = this.NativeDll->GetNumSchemas_Describe();
            return iSchemaNum;
        }

        /// <summary>
        ///     Gets the number of notes for schema ith.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <returns>Number of notes.</returns>
        public override unsafe int GetNumberSchemaNotes(int iSchemaNumber)
        {
            int iNotes;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            iNotes = this.NativeDll->GetNumSchemaNotes_Describe(iSchemaNumber);
            return iNotes;
        }

        /// <summary>
        ///     Gets the number of tables for schema ith.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <returns>Number of tables.</returns>
        public override unsafe int GetNumberOfTables(int iSchemaNumber)
        {
            int iTables;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            iTables = this.NativeDll->GetNumTables_Describe(iSchemaNumber);
            return iTables;
        }

        /// <summary>
        ///     Gets the number of rows for schema ith, table jth.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Number of rows.</returns>
        public override unsafe int GetNumberRowsInTable(int iSchemaNumber, int iTableNumber)
        {
            int rows;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            rows = this.NativeDll->GetNumRows_Describe(iSchemaNumber, iTableNumber);
            return rows;
        }

        /// <summary>
        ///     Gets the number of table notes for given schema and table.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Number of table notes.</returns>
        public override unsafe int GetNumberTableNotes(int iSchemaNumber, int iTableNumber)
        {
            int TableNotes;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            TableNotes = this.NativeDll->GetNumberTableNotes_Describe(iSchemaNumber, iTableNumber);
            return TableNotes;
        }

        /// <summary>
        ///     Gets the number of table footnotes for schema ith, table jth.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Number of table footnotes.</returns>
        public override unsafe int GetNumberTableFootnotes(int iSchemaNumber, int iTableNumber)
        {
            int footnotes;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            footnotes = this.NativeDll->GetNumberTableFootnotes_Describe(iSchemaNumber, iTableNumber);
            return footnotes;
        }

        /// <summary>
        ///     Gets the schema number from the passed variables.
        /// </summary>
        /// <param name="layoutWithLoadedRecord">NAACCR layout instance with loaded record.</param>
        /// <returns>Schema number.</returns>
        public override unsafe int GetSchemaNumber(CStageTestingFramework.csNaaccrUtilities.csNaaccrLayout layoutWithLoadedRecord)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The native call takes histology first, then primary site, then SSF25. The values are
            // read from the layout by property name, so renaming a layout property silently
            // changes what is sent.
            int iRes = this.NativeDll->GetSchemaNumber_Describe(
                this.StringToChars(layoutWithLoadedRecord.GetValueOfProperty("histologyIcdO3")),
                this.StringToChars(layoutWithLoadedRecord.GetValueOfProperty("primarySite")),
                this.StringToChars(layoutWithLoadedRecord.GetValueOfProperty("csSiteSpecificFactor25")));
            return iRes;
        }

        /// <summary>
        /// Gets the schema number from the passed variables.
        /// </summary>
        /// <param name="sSite">Primary site.</param>
        /// <param name="sHist">Histology.</param>
        /// <param name="sSSF25">Site specific factor 25.</param>
        /// <returns>Schema number.</returns>
        public override unsafe int GetSchemaNumber(string sSite, string sHist, string sSSF25)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The managed parameters arrive in the order site, histology, SSF25, but the native
            // order is histology, site, SSF25. The arguments are reordered deliberately here, and
            // swapping them back would give wrong schema numbers.
            int iRes = this.NativeDll->GetSchemaNumber_Describe(
                this.StringToChars(sHist),
                this.StringToChars(sSite),
                this.StringToChars(sSSF25));
            return iRes;
        }

        /// <summary>
        ///     Gets the revision date for a given schema number.
        /// </summary>
        /// <param name="iSchemaNumber">
        ///     i Integer specifying the schema (algorithm) number for which the
        ///     revision date is requested.
        /// </param>
        /// <returns>Schema revision date.</returns>
        public override unsafe string GetSchemaRevisionDate(int iSchemaNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetSchemaRevisionDate_Describe(iSchemaNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the title of a schema.
        /// </summary>
        /// <param name="iSchemaNumber">
        ///     The number of schema for which the title is returned.
        /// </param>
        /// <returns>The title of the schema.</returns>
        public override unsafe string GetSchemaTitle(int iSchemaNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetSchemaTitle(iSchemaNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        /// Gets the value of the schema sub title.
        /// </summary>
        /// <param name="iSchemaNumber">
        ///     The number of schema for which the sub title is returned.
        /// </param>
        /// <returns>The sub title of the schema.</returns>
        public override unsafe string GetSchemaSubTitle(int iSchemaNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetSchemaSubTitle(iSchemaNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the value of the schema site summary.
        /// </summary>
        /// <param name="iSchemaNumber">
        ///     The number of the schema for which the Site Summary is returned.
        /// </param>
        /// <returns>
        ///     The site summary for the specified schema.
        /// </returns>
        public override unsafe string GetSchemaSiteSummary(int iSchemaNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetSchemaSiteSummary(iSchemaNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets a value of the schema note.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iNoteNumber">Note number.</param>
        /// <returns>The schema note.</returns>
        public override unsafe string GetSchemaNote(int iSchemaNumber, int iNoteNumber)
        {
            string strReturn;
            sbyte* pcSchemaNote;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcSchemaNote = this.NativeDll->GetSchemaNote(iSchemaNumber, iNoteNumber);
            strReturn = new string(pcSchemaNote);

            return strReturn;
        }

        /// <summary>
        ///     Gets the table number, given the variable.
        /// </summary>
        /// <param name="eVariable">Variable enum value.</param>
        /// <returns>Table number.</returns>
        public override unsafe int GetTableNumber(Variable eVariable)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The managed Variable value is cast to the native enum by its integer value, so both
            // enums must keep identical numbering.
            int iRes = this.NativeDll->GetTableNumber_Describe((csLoadDLL.Variable)eVariable);

            return iRes;
        }

        /// <summary>
        ///     For schema number ith and table number jth, return the identification string.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>
        ///     The identification string for schema number ith, table number jth.
        /// </returns>
        public override unsafe string GetTableID(int iSchemaNumber, int iTableNumber)
        {
            string strReturn;
            sbyte* pcUnmanagedString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcUnmanagedString = this.NativeDll->GetTableID(iSchemaNumber, iTableNumber);
            strReturn = new string(pcUnmanagedString);

            return strReturn;
        }

        /// <summary>
        ///     For schema number ith and table number jth, return the title.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Table title.</returns>
        public override unsafe string GetTableTitle(int iSchemaNumber, int iTableNumber)
        {
            string strReturn;
            sbyte* pcString;
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTableTitle(iSchemaNumber, iTableNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     For schema number ith and table number jth, return the table pattern.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Table pattern.</returns>
        public override unsafe string GetTablePattern(int iSchemaNumber, int iTableNumber)
        {
            string strReturn;
            sbyte* pcString;
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTablePattern(iSchemaNumber, iTableNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     For schema number ith and table number jth, return the table sub title.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Table subtitle.</returns>
        public override unsafe string GetTableSubTitle(int iSchemaNumber, int iTableNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTableSubTitle(iSchemaNumber, iTableNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the footnote of schema ith, table jth, footnote kth.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <param name="iFootnoteNumber">Footnote number.</param>
        /// <returns>Footnote.</returns>
        public override unsafe string GetTableFootnote(int iSchemaNumber, int iTableNumber, int iFootnoteNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTableFootnote(iSchemaNumber, iTableNumber, iFootnoteNumber);

            strReturn = new string(pcString);

            return strReturn;
        }

        /// <summary>
        ///     Gets the currency value of schema number, table number.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Table currency as an int.</returns>
        public override unsafe int GetTableCurrency(int iSchemaNumber, int iTableNumber)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The currency value is returned as a raw integer from the native library, with no
            // mapping applied.
            int iRes = this.NativeDll->GetTableCurrency(iSchemaNumber, iTableNumber);

            return iRes;
        }

        /// <summary>
        ///     Gets the ith note from the jth table for the kth schema.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <param name="iNoteNumber">Note number.</param>
        /// <returns>
        ///     The note ith from jth table for the kth schema.
        /// </returns>
        public override unsafe string GetTableNote(int iSchemaNumber, int iTableNumber, int iNoteNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTableNote(iSchemaNumber, iTableNumber, iNoteNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Get the string containing the revision date for schema number ith and table number jth.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number i.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Revision date.</returns>
        public override unsafe string GetTableRevisionDate(int iSchemaNumber, int iTableNumber)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcString = this.NativeDll->GetTableRevisionDate(iSchemaNumber, iTableNumber);

            strReturn = new string(pcString);
            return strReturn;
        }

        /// <summary>
        ///     Gets the role of table number jth in schema ith.
        /// </summary>
        /// <param name="iSchemaNumber">Schema number.</param>
        /// <param name="iTableNumber">Table number.</param>
        /// <returns>Table role as an int.</returns>
        public override unsafe int GetTableRole(int iSchemaNumber, int iTableNumber)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The table role is returned as a raw integer from the native library, with no mapping
            // applied.
            int iRes = this.NativeDll->GetTableRole(iSchemaNumber, iTableNumber);

            return iRes;
        }

        /// <summary>
        /// Gets the usage value of schema number, table number.
        /// </summary>
        /// <param name="iSchemaNumber">
        ///     i integer specifying the schema (algorithm) number.
        /// </param>
        /// <param name="iTableNumber">j integer specifying the table number.</param>
        /// <returns>
        ///     An integer giving the usage value of the schema i table j.
        /// </returns>
        public override unsafe int GetTableUsage(int iSchemaNumber, int iTableNumber)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            int iRes = this.NativeDll->GetTableUsage(iSchemaNumber, iTableNumber);

            return iRes;
        }

        /// <summary>
        ///     Get the installed dll timestamp.
        /// </summary>
        /// <returns>Dll time stamp.</returns>
        public override unsafe string GetTimeStamp()
        {
            string strReturn;
            sbyte* timeStampReturn;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            timeStampReturn = this.NativeDll->GetTimeStamp_Describe();

            strReturn = new string(timeStampReturn);
            return strReturn;
        }

        /// <summary>
        /// Gets the length of the variable, given the enum value.
        /// </summary>
        /// <param name="eVariable">Enum value of the variable.</param>
        /// <returns>Length of the variable.</returns>
        public override unsafe int GetVarLength(Variable eVariable)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The variable is cast to the native enum by its integer value, the same way as in
            // GetTableNumber.
            int iRes = this.NativeDll->GetVarLength((csLoadDLL.Variable)eVariable);

            return iRes;
        }

        /// <summary>
        ///     Gets the current value, from the cache, of the stage variable given the Variable enum value.
        /// </summary>
        /// <param name="eVariable">Variable whose value you are trying to fetch.</param>
        /// <returns>Cached value of the stage variable.</returns>
        public override unsafe string GetVarValue(Variable eVariable)
        {
            string strReturn;
            sbyte* pcString;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // Reads the native cached value, not the managed card, so values set through
            // SetVarValue appear here without a refresh.
            pcString = this.NativeDll->GetVarValue((csLoadDLL.Variable)eVariable);
            strReturn = new string(pcString);

            return strReturn;
        }

        /// <summary>
        ///     Return the staging algorithm version.
        /// </summary>
        /// <returns>
        ///     The staging algorithm version.
        /// </returns>
        public override unsafe string GetVersion()
        {
            string strManagedReturn;
            sbyte* pcUnmanagedReturn;

            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            pcUnmanagedReturn = this.NativeDll->GetVersion();
            strManagedReturn = new string(pcUnmanagedReturn);

            return strManagedReturn;
        }

        /// <summary>
        ///     Sets a variable to specified value.
        /// </summary>
        /// <param name="eVariable">Variable Enum.</param>
        /// <param name="sFieldValue">Variable value.</param>
        public override unsafe void SetVarValue(Variable eVariable, string sFieldValue)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // Writes into the native cached card only; the managed gDc reflects the change after
            // the next GetDatacard or CalculateStaging.
            this.NativeDll->SetVarValue((csLoadDLL.Variable)eVariable, this.StringToChars(sFieldValue));
        }

        /// <summary>
        /// Setup the schema ID table.
        /// </summary>
        /// <param name="sSchemaIDFileName">File name.</param>
        /// <param name="bLoadDefaults">
        /// If true will load the defaults, else file name will specify options.
        /// </param>
        public override unsafe void SetupSchemaIDTable(string sSchemaIDFileName, [MarshalAs(UnmanagedType.U1)] bool bLoadDefaults)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The file name is passed to the native library as an unmanaged ANSI string.
            this.NativeDll->SetupSchemaIDTable(this.StringToChars(sSchemaIDFileName), bLoadDefaults);
        }

        /// <summary>
        ///     Setup the schema ID table.
        /// </summary>
        /// <param name="sSchemaIDFileName">File name.</param>
        public override void SetupSchemaIDTable(string sSchemaIDFileName)
        {
            // Passing false means the options come from the named file rather than the built-in
            // defaults.
            this.SetupSchemaIDTable(sSchemaIDFileName, false);
        }

        /// <summary>
        ///     Set up the baseline values for the DLL.
        /// </summary>
        public override unsafe void SetBaselineCSValues()
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            this.NativeDll->SetBaselineCSValues();
        }

        /// <summary>
        ///     Set the schema ID info.
        /// </summary>
        /// <param name="sSchema">Schema.</param>
        /// <param name="eEdition">Edition (6th/7th).</param>
        public override void SetSchemaIDInfo(string sSchema, CS_Edition eEdition)
        {
            // Delegates to the three-argument overload with false as the third argument.
            this.SetSchemaIDInfo(sSchema, eEdition, false);
        }

        /// <summary>
        ///     Remove loaded dlls.
        /// </summary>
        public override unsafe void RemoveDll()
        {
            // Releases the native object the same way ReleaseNativeDll does, but without the
            // exception handling.
            csLoadDLL_V2* gDll_V2;

            gDll_V2 = this.NativeDll;

            if (gDll_V2 != null)
            {
                gDll_V2->Delete(1);
            }

            this.NativeDll = null;
        }

        /// <summary>
        /// Validate inputs. Will validate the passed inputs without doing staging, 
        /// according to the rules file.
        /// </summary>
        /// <param name="iSchemaNumber">Int schema number.</param>
        /// <param name="dc">Data card.</param>
        /// <param name="input_flags">Unsigned int array.</param>
        /// <param name="ssf_flags">Unsigned int array.</param>
        /// <returns>
        /// The result code of the validation.
        /// </returns>
        public override unsafe int ValidateInputs(int iSchemaNumber, csManagedDataCard dc, uint* input_flags, uint* ssf_flags)
        {
            if (this.NativeDll == null)
            {
                throw new Exception("CStage Dll not loaded.");
            }

            // The managed card is converted to an unmanaged card on every call. The flag arrays
            // are passed through as raw pointers, so the caller owns them and must keep them valid
            // for the duration of the call.
            int iRes = this.NativeDll->ValidateInputs_Describe(iSchemaNumber, this.FillUnManagedDataCard(dc), input_flags, ssf_flags);

            return iRes;
        }

        /// <summary>
        /// Creates the a blank version of the data card.
        /// </summary>
        /// <returns>
        /// The a blank data card.
        /// </returns>
        public override csManagedDataCard CreateABlankDataCard()
        {
            // Returns a new V2 card each time; it is separate from the cached gDc and is not
            // filled from the native library.
            csManagedDataCard csReturn;
            csReturn = new csManagedDataCardV2();
            return csReturn;
        }

        /// <summary>
        /// Move data card to NAACCR record
        /// </summary>
        /// <param name="dc">
        /// The DC.
        /// </param>
        /// <param name="layoutWithLoadedRecord">
        /// The layout.
        /// </param>
        protected void DataCardToNAACCR(csManagedDataCard dc, CStageTestingFramework.csNaaccrUtilities.csNaaccrLayout layoutWithLoadedRecord)
        {
            // Copies the derived AJCC 6th edition T, N and M values, their descriptors and the
            // stage group from the card's storage fields into the record. Each source name must
            // match a property on the data card.
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6T", dc.GetValueOfProperty("stor_t"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6TDescriptor", dc.GetValueOfProperty("stor_tdescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6N", dc.GetValueOfProperty("stor_n"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6NDescriptor", dc.GetValueOfProperty("stor_ndescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6M", dc.GetValueOfProperty("stor_m"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6MDescriptor", dc.GetValueOfProperty("stor_mdescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc6StageGroup", dc.GetValueOfProperty("stor_ajcc"));

            // Copies the Summary Stage 1977 and 2000 values.
            layoutWithLoadedRecord.SetValueOfProperty("derivedSs1977", dc.GetValueOfProperty("stor_ss77"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedSs2000", dc.GetValueOfProperty("stor_ss2000"));

            // Copies the derived AJCC 7th edition values, using the same field pattern as the 6th
            // edition block.
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7T", dc.GetValueOfProperty("stor_ajcc7_t"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7TDescriptor", dc.GetValueOfProperty("stor_ajcc7_tdescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7N", dc.GetValueOfProperty("stor_ajcc7_n"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7NDescriptor", dc.GetValueOfProperty("stor_ajcc7_ndescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7M", dc.GetValueOfProperty("stor_ajcc7_m"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7MDescriptor", dc.GetValueOfProperty("stor_ajcc7_mdescr"));
            layoutWithLoadedRecord.SetValueOfProperty("derivedAjcc7StageGroup", dc.GetValueOfProperty("stor_ajcc7_stage"));

            // The derived version is taken from gsVersion, so that field must be set before this
            // runs or the record gets whatever it currently holds.
            layoutWithLoadedRecord.SetValueOfProperty("csVersionDerived", this.gsVersion);
        }

        /// <summary>
        /// Fill managed data card from the naaccr record layout
        /// </summary>
        /// <param name="layoutWithLoadedRecord">
        /// The layout with loaded record.
        /// </param>
        /// <returns>
        /// The data card.
        /// </returns>
        protected csManagedDataCard FillManagedDataCard(CStageTestingFramework.csNaaccrUtilities.csNaaccrLayout layoutWithLoadedRecord)
        {
            // The card is created on first use and the same instance is returned on every later
            // call.
            if (this.gDc == null)
            {
                this.gDc = new csManagedDataCardV2();
            }

            return this.gDc;
        }

        /// <summary>
        /// Fill the managed data card from the native card.
        /// </summary>
        /// <param name="dc">The native card.</param>
        /// <returns>The data card.</returns>
        protected unsafe csManagedDataCard FillManagedDataCard(datacard_v2 dc)
        {
            return this.FillManagedDataCard((sbyte*)&dc);
        }

        /// <summary>
        /// Copy the managed data card into a new native card.
        /// </summary>
        /// <param name="dc">The managed card.</param>
        /// <returns>The native card.</returns>
        protected unsafe datacard_v2* FillUnManagedDataCard(csManagedDataCard dc)
        {
            return (datacard_v2*)this.FillUnManagedDataCard(dc, sizeof(datacard_v2));
        }

        /// <summary>
        ///     Remove unmanaged memory.
        /// </summary>
        /// <param name="disposing">Dispose of the unamanged memory.</param>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // A true argument means an explicit Dispose call, and only that path releases the
            // native object.
            if (disposing)
            {
                try
                {
                    this.ReleaseNativeDll();
                }
                finally
                {
                    // Runs in finally so the base class is disposed even when the native release
                    // throws.
                    base.Dispose(true);
                }
            }
            else
            {
                // Skips the native release and performs only the base disposal.
                base.Dispose(false);
            }
        }
    }
}
