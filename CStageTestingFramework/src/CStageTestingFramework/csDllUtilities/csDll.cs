using System;
using System.Collections;
using System.Runtime.InteropServices;//must be included for converting to chars

/****************************Developer Area********************************/
/*																		  */
/* csDLL.cs: the parent class for the DLLs to Compute Staging using this  */
/* methodology.  Each edition of the schema will have a seperate DLL, and */
/* the instance of the csDLL child object will communicate to the correct*/
/* one depending on the schema and variable values it receives.			  */
/*																		  */
/**************************************************************************/

using CStageTestingFramework.csNaaccrUtilities;

namespace CStageTestingFramework.csDllUtilities
{
    /// <summary>
    /// DLL loading wrapper containing additional functions to retrieve other information from the dll (not just staging, but schemaids and metadatasets)
    /// </summary>
    public abstract class csDll : IDisposable
    {

       //variables that are protected are able to be accessed by child objects
       /// <summary>
       /// data card to be used in DLL loading
       /// </summary>
       protected csManagedDataCard gDc;
       /// <summary>
       /// Number of schemas in this DLL
       /// </summary>
       protected int giNumOfSchemas;
       /// <summary>
       /// version value for the DLL (set in child files, if used)
       /// </summary>
       protected string gsVersion;
       /// <summary>
       /// path where dll will be loaded from
       /// </summary>
       protected string gsPath;

       #region FunctionsUsedInCStageThatCallDLLFunctions
       //---------------------------------------------------------FUNCTIONS THAT CALL DLL FUNCTIONS---------------------------------------------------
        /// <summary>
        /// gets information all schemas stored in this DLL
        /// </summary>
        /// <returns>all schema information</returns>
        public abstract string GetAllSchemaIdentifyingInfo();
        /// <summary>
        /// gets a particular code string
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <param name="iRowNumber">row number</param>
        /// <param name="iColNumber">column number</param>
        /// <returns></returns>
        public abstract string GetCodeString(int iSchemaNumber,int iTableNumber, int iRowNumber, int iColNumber);
        /// <summary>
        /// gets the code column
        /// </summary>
        /// <param name="iSchemaNumber">schema Number</param>
        /// <param name="iTableNumber">table Number</param>
        /// <param name="iCodeColNumber">column number</param>
        /// <returns></returns>
        public abstract string GetCodeColumnHeader(int iSchemaNumber, int iTableNumber, int iCodeColNumber);
        /// <summary>
        /// gets data card from the dll
        /// </summary>
        /// <returns>data card</returns>
        public abstract csManagedDataCard GetDatacard();
        /// <summary>
        /// gtes a row in a table
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <param name="iRow">row</param>
        /// <returns></returns>
        public abstract string GetDescriptionString(int iSchemaNumber, int iTableNumber, int iRow);
        /// <summary>
        /// gets the description string
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <param name="TableNumber"></param>
        /// <returns></returns>
        public abstract string GetDescriptionColHeader(int iSchemaNumber, int TableNumber);
        /// <summary>
        /// gets the display of a 
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="sStorage_Code"></param>
        /// <returns></returns>
        public abstract string GetDisplayCode(int iList, string sStorage_Code);
        /// <summary>
        /// gets error message from inside the DLL
        /// </summary>
        /// <returns>error message</returns>
        public abstract string GetErrorMessage();
        /// <summary>
        /// gets whether or not a code is valid
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iFieldNum">field number</param>
        /// <param name="sCode">code to validate</param>
        /// <returns>whether or not the code is valid</returns>
        public abstract bool GetIsCodeValid(int iSchemaNumber, int iFieldNum, string sCode);
        /// <summary>
        /// gets the total number of schemas stored inside the dll
        /// </summary>
        /// <returns>the number of schemas</returns>
        public abstract int GetNumSchemas();
        /// <summary>
        /// gets the number of notes in a schema
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns></returns>
        public abstract int GetNumberSchemaNotes(int iSchemaNumber);
        /// <summary>
        /// gets the total number of tables in the DLL
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns></returns>
        public abstract int GetNumberOfTables(int iSchemaNumber);
        /// <summary>
        /// gets the number of rows in a particular table
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <param name="iTableNumber"></param>
        /// <returns></returns>
        public abstract int GetNumberRowsInTable(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets number of notes for a particular table
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <param name="iTableNumber"></param>
        /// <returns></returns>
        public abstract int GetNumberTableNotes(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets number of footnotes for a table
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <param name="iTableNumber"></param>
        /// <returns></returns>
        public abstract int GetNumberTableFootnotes(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets schema information from dll using metadata set name
        /// </summary>
        /// <param name="sSchema">metadata set name</param>
        /// <returns>child object to csDLL that contains a particular schema's information, by metadata set name</returns>
        public virtual csSchema GetSchemaIdentyingInfo(string sSchema)
        {
            // Each '^'-separated entry of GetAllSchemaIdentifyingInfo is
            // "name|site|histology|SSF25|1 when a discriminator is needed, else 0".
            foreach (string sEntry in GetAllSchemaIdentifyingInfo().Split('^'))
            {
                string[] sFields = sEntry.Split('|');
                if (sFields.Length == 5 && sFields[0] == sSchema)
                    return new csSchema(sFields[0], sFields[1], sFields[2], sFields[3], sFields[4] == "1");
            }
            return null;
        }
        /// <summary>
        /// use a layout to get schema identifying information
        /// </summary>
        /// <param name="layoutWithLoadedRecord">layout that has record loaded</param>
        /// <returns></returns>
        public virtual string GetSchemaName(csNaaccrLayout layoutWithLoadedRecord) { return GetSchemaName(GetSchemaNumber(layoutWithLoadedRecord)); }
        /// <summary>
        /// gets schema name from number
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns>schema name</returns>
        public virtual string GetSchemaName(int iSchemaNumber)
        {
            // Schemas are numbered from 1 in the order of GetSchemaNames; any other number names none.
            ArrayList names = GetSchemaNames();
            return (iSchemaNumber >= 1 && iSchemaNumber <= names.Count) ? (string)names[iSchemaNumber - 1] : string.Empty;
        }
        /// <summary>
        /// gets all metadata set names
        /// </summary>
        /// <returns>ArrayList that contains string of names of metadata sets</returns>
        public virtual ArrayList GetSchemaNames()
        {
            ArrayList names = new ArrayList();
            foreach (string sEntry in GetAllSchemaIdentifyingInfo().Split('^'))
                if (sEntry.Length > 0)
                    names.Add(sEntry.Split('|')[0]);
            return names;
        }
        /// <summary>
        /// gets schema number from a layout (grabs schema identifying variables from layout) 
        /// </summary>
        /// <param name="layoutWithLoadedRecord">layout with record loaded</param>
        /// <returns></returns>
        public abstract int GetSchemaNumber(csNaaccrLayout layoutWithLoadedRecord);
        /// <summary>
        /// get schema number from 
        /// </summary>
        /// <param name="sSite"></param>
        /// <param name="sHist"></param>
        /// <param name="sSSF25"></param>
        /// <returns></returns>
        public abstract int GetSchemaNumber(string sSite, string sHist, string sSSF25);
        /// <summary>
        /// Gets schema number from data card this dll has in memory
        /// </summary>
        /// <returns></returns>
        public virtual int GetSchemaNumber() { return GetSchemaNumber(GetVarValue(Variable.Site), GetVarValue(Variable.Histology), GetVarValue(Variable.CS_SSF25)); }
        /// <summary>
        /// gets schema revision date
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns>revision date</returns>
        public abstract string GetSchemaRevisionDate(int iSchemaNumber);
        /// <summary>
        /// gets the schema title
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns>schema title</returns>
        public abstract string GetSchemaTitle(int iSchemaNumber);
        /// <summary>
        /// gets schema subtitle
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <returns>subtitle</returns>
        public abstract string GetSchemaSubTitle(int iSchemaNumber);
        /// <summary>
        /// gets the schema site summary
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <returns>schema site summary</returns>
        public abstract string GetSchemaSiteSummary(int iSchemaNumber);
        /// <summary>
        /// gets schema note
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iNoteNumber"></param>
        /// <returns></returns>
        public abstract string GetSchemaNote(int iSchemaNumber, int iNoteNumber);
        /// <summary>
        /// gets a table number from a variable enumeration
        /// </summary>
        /// <param name="eVariable">variable to use to pick table</param>
        /// <returns>table number</returns>
        public abstract int GetTableNumber(Variable eVariable);
        /// <summary>
        /// gets table id
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table id</returns>
        public abstract string GetTableID(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets table title
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">tble number</param>
        /// <returns>table title</returns>
        public abstract string GetTableTitle(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets the table pattern
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table pattern</returns>
        public abstract string GetTablePattern(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets table subtitle
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table subtitle</returns>
        public abstract string GetTableSubTitle(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets a table footnote
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <param name="iFootnoteNumber">footnote number</param>
        /// <returns></returns>
        public abstract string GetTableFootnote(int iSchemaNumber, int iTableNumber, int iFootnoteNumber);
        /// <summary>
        /// gets the table currency
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table currency</returns>
        public abstract int GetTableCurrency(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets a table note
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <param name="iNoteNumber">note number</param>
        /// <returns>table note</returns>
        public abstract string GetTableNote(int iSchemaNumber, int iTableNumber, int iNoteNumber);
        /// <summary>
        /// gets the table revision date
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table revision</returns>
        public abstract string GetTableRevisionDate(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets the role of a table
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table role</returns>
        public abstract int GetTableRole(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets the useage of a table
        /// </summary>
        /// <param name="iSchemaNumber">schema number</param>
        /// <param name="iTableNumber">table number</param>
        /// <returns>table useage</returns>
        public abstract int GetTableUsage(int iSchemaNumber, int iTableNumber);
        /// <summary>
        /// gets the time stamp
        /// </summary>
        /// <returns>time stamp</returns>
        public abstract string GetTimeStamp();
        /// <summary>
        /// gets length of variable
        /// </summary>
        /// <param name="eVariable">variable</param>
        /// <returns></returns>
        public abstract int GetVarLength(Variable eVariable);
        /// <summary>
        /// gets value of a variable
        /// </summary>
        /// <param name="eVariable">variable</param>
        /// <returns>value of variable</returns>
        public abstract string GetVarValue(Variable eVariable);
        /// <summary>
        /// gets version of the file
        /// </summary>
        /// <returns></returns>
        public abstract string GetVersion();
        /// <summary>
        /// sets a variable to a value
        /// </summary>
        /// <param name="eVariable">variable</param>
        /// <param name="sFieldValue">value to be set to</param>
        public abstract void SetVarValue(Variable eVariable, string sFieldValue);
        /// <summary>
        /// sets up another table of schema ID variables to be used.
        /// </summary>
        /// <param name="sSchemaIDFileName">file path of schema id values</param>
        /// <param name="bLoadDefaults">whether or not to automatically congigure the connection between the internal columns in the dll, and the schema ID jAN19 values</param>
        public abstract void SetupSchemaIDTable(string sSchemaIDFileName, bool bLoadDefaults);
        /// <summary>
        /// sets up schema id table wiht  a file containing schema id columns, but does not configure  the internal connections between the internal columns in the dll, and the schema ID jAN19 values
        /// </summary>
        /// <param name="sSchemaIDFileName">file path of schema id values</param>
        public abstract void SetupSchemaIDTable(string sSchemaIDFileName);
        /// <summary>
        /// sets up the connections between the internal columns in the dll, and the schema ID jAN19 values
        /// </summary>
        public abstract void SetBaselineCSValues();
        /// <summary>
        /// sets up the table information
        /// </summary>
        /// <param name="sSchema">metadataset</param>
        /// <param name="eEdition">edition</param>
        /// <param name="bAddDefaultCSValues">whether or not to automatically configure the connection between the internal columns in the dll, and the schema ID jAN19 values</param>
        public virtual void SetSchemaIDInfo(string sSchema, CS_Edition eEdition, bool bAddDefaultCSValues)
        {
            // The schema's identifying site, histology and discriminator go on the data card.
            csSchema oSchema = GetSchemaIdentyingInfo(sSchema);
            if (oSchema == null)
                throw new Exception("Unknown schema: " + sSchema);
            SetVarValue(Variable.Site, oSchema.GetSite());
            SetVarValue(Variable.Histology, oSchema.GetHist());
            SetVarValue(Variable.CS_SSF25, oSchema.GetDiscriminator());
            if (bAddDefaultCSValues)
                SetBaselineCSValues();
        }
        /// <summary>
        /// sets up the table information
        /// </summary>
        /// <param name="sSchema">metadataset</param>
        /// <param name="eEdition">edition</param>
        public abstract void SetSchemaIDInfo(string sSchema, CS_Edition eEdition);
        /// <summary>
        /// removes dll from memory
        /// </summary>
        public abstract void RemoveDll();
        /// <summary>
        /// validates inputs, fills the flags with information about how valid the input is, returns 1 if they are valid, 0 otherwise
        /// </summary>
        /// <param name="iSchemaNumber"></param>
        /// <param name="dc"></param>
        /// <param name="input_flags"></param>
        /// <param name="ssf_flags"></param>
        /// <returns></returns>
        public abstract unsafe int ValidateInputs(int iSchemaNumber, csManagedDataCard dc, uint* input_flags, uint* ssf_flags);
     #endregion

        #region dllFunctions
        /// <summary>
        /// does the staging calculations and fills up ssfs
        /// </summary>
        /// <returns></returns>
        public virtual int CalculateStaging()
        {
                // Without an override this does no staging and returns 0. A 0 from this method
                // does not show on its own whether a calculation ran.
                return 0;
        }

        /// <summary>
        /// does the staging calculations and fills up data card
        /// </summary>
        /// <param name="dc">data card</param>
        /// <returns></returns>
        public virtual int CalculateStaging(csManagedDataCard dc)
        {

            // Without an override the data card passed in is left untouched and 0 is returned.
            // Callers should not expect staging values to appear in dc unless a child class
            // supplies them.
            return 0;
        }
        /// <summary>
        /// does the staging of a layout
        /// </summary>
        /// <param name="layoutWithLoadedRecord">layout to use for staging</param>
        /// <param name="fillLayout">whether or not to put in staging values into the layout, after calculation</param>
        /// <returns></returns>
        public virtual int CalculateStaging(csNaaccrLayout layoutWithLoadedRecord, bool fillLayout)
        {

            // Without an override the layout is not staged and is not filled, whatever fillLayout
            // says, and 0 is returned. The record loaded in the layout comes back unchanged.
            return 0;
        }
        /// <summary>
        /// clears the data card contained in the dll
        /// </summary>
        /// <returns></returns>
        public virtual int ClearTheDataCard()
        {

            // Without an override no data card is cleared and 0 is returned. Values set earlier
            // through SetVarValue are only reset if a child class implements the clearing.
            return 0;
        }
        /// <summary>
        /// gets path dll was loaded from
        /// </summary>
        /// <returns></returns>
        public string GetDLLPath() { return gsPath; }
        /// <summary>
        /// loads DLL from path specified
        /// </summary>
        /// <param name="sDllPath">path to dll</param>
        /// <param name="sVersion">version number</param>
        /// <returns></returns>
        public virtual bool LoadDll(string sDllPath, string sVersion)
        {
            // The base loader never loads anything and always reports false. Only a child class
            // that overrides this method can report a loaded library, so a false result does not
            // show whether the path or the version was at fault.
            return false;
        }
        /// <summary>
        /// loads DLL from path specified
        /// </summary>
        /// <param name="sDllPath">path to dll</param>
        /// <returns></returns>
        public virtual bool LoadDll(string sDllPath) { return false; }

        #endregion



        #region Constructors/Destructors
        /// <summary>
        /// creates the wrapper
        /// </summary>
        public csDll() { }

        /// <summary>
        /// releases the resources held by this wrapper
        /// </summary>
        private void ReleaseResources() { }

        /// <summary>
        /// manipulate standard output for nicer display of schemaids for staging DLls
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The display name is the part of gsPath after its last backslash, so a path of
            // "libs\\stage.dll" shows as "stage.dll". gsPath must be set before this is called,
            // because Contains on a null path throws a NullReferenceException. Only the backslash
            // is treated as a separator, so a path written with forward slashes is returned whole.
            string sFileName;
            // LastIndexOf gives the position of the final backslash, and adding 1 starts the
            // substring just after it. A path ending in a backslash therefore yields an empty
            // name. A path with no backslash skips this branch and is used as it stands.
            if (gsPath.Contains("\\"))
                sFileName = gsPath.Substring(gsPath.LastIndexOf('\\') + 1);
            else
                sFileName = gsPath;
            // The string returned here is only for display of the loaded library and is not a
            // usable path. Code that needs to reload the library or read from it should call
            // GetDLLPath instead.
            return sFileName;
        }

        /// <summary>
        /// creates a blank data card
        /// </summary>
        /// <returns>a blank data card</returns>
        public virtual csManagedDataCard CreateABlankDataCard()
        {
            //this will be overwritten in the child classes when a DLL is locked and loaded.
            // A null data card is what callers receive unless a child class overrides this method.
            // Callers must check for null before reading or filling the card.
            return null;
        }

        /// <summary>
        /// Loads the unmanaged card's bytes into the managed card gDc, made blank on first use.
        /// </summary>
        protected unsafe csManagedDataCard FillManagedDataCard(sbyte* pCard)
        {
            if (gDc == null) gDc = CreateABlankDataCard();
            gDc.LoadADataCard(new string(pCard, 0, gDc.GetDataCard().Length));
            return gDc;
        }

        /// <summary>
        /// Copies the managed card into new unmanaged memory of the card's size, blank-filled.
        /// </summary>
        protected unsafe sbyte* FillUnManagedDataCard(csManagedDataCard dc, int iCardSize)
        {
            sbyte* pCard = (sbyte*)Marshal.AllocHGlobal(iCardSize);
            Module1.memset(pCard, ' ', (uint)iCardSize);
            string sCard = dc.GetDataCard();
            for (int i = 0; i < sCard.Length && i < iCardSize; i++)
                pCard[i] = (sbyte)sCard[i];
            return pCard;
        }

        /// <summary>
        /// used to convert strings to char pointers for us in c++
        /// </summary>
        /// <param name="sString">string to convert</param>
        /// <returns>pointer to the string</returns>
        protected unsafe sbyte* StringToChars(String sString)
        { return (sbyte*)Marshal.StringToHGlobalAnsi(sString); }

        //the following section of default C# code was generated for garbage collectors
        //see http://msdn2.microsoft.com/en-us/library/4bw5fbyw(VS.80).aspx
        //and http://msdn2.microsoft.com/en-us/library/b1yfkh5e(VS.80).aspx for more details on it
        #region IDisposable and ~ Members

        /// <summary>
        /// this is an internal function called when this C# wrapper class is disposed
        /// </summary>
        /// <param name="bIsDisposing">if this is being disposed</param>
        protected virtual void Dispose(bool bIsDisposing)
        {
            // Resources are released only on the explicit path, where bIsDisposing is true. A call
            // with false, as from a finalizer, skips them, because other managed objects this one
            // refers to may already have been finalized by then. Child classes that override this
            // method keep the same rule for their own cleanup.
            if (bIsDisposing) ReleaseResources();
        }

        /// <summary>
        /// public dispose function that is a wrapper to the protected Dispose function
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // This runs only after Dispose(true) has returned. If releasing resources throws, the
            // object stays registered for finalization and its resources still get another chance
            // to be released. Once suppressed, the garbage collector no longer calls a finalizer
            // for this object, so a child class that adds one will not release the same resources
            // a second time.
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion
    }
}
