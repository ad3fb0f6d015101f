// The project's native wrapper of the staging library (cstage.dll): objects allocated in
// unmanaged memory, whose members forward to the library's exports. The staging card lives in the
// object at offset 208 (Module1.GetDatacardV1 / GetDatacardV2), and the card calls hand it over.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every DllImport here resolves the library by this one name, so a rename happens in one place;
/// the runtime loads the library on the first call into any of these imports.
/// </summary>
public unsafe struct csLoadDLL
{
    /// <summary>
    /// Same numbers as CStageTestingFramework.csDllUtilities.Variable.
    /// </summary>
    public enum Variable : int
    {
        /// <summary>
        /// Values run consecutively from CS_Size = 1, so CS_SSF1 = 10 and CS_SSF25 = 34, with
        /// enNumVariables = 35, one past the last field.
        /// </summary>
        CS_Size = 1, CS_Extension, CS_TSExtEval, CS_LymphNodes, CS_LymphNodesEval, CS_RegNodesPos,
        CS_RegNodesExam, CS_MetsAtDx, CS_MetsEval, CS_SSF1, CS_SSF2, CS_SSF3, CS_SSF4, CS_SSF5,
        CS_SSF6, CS_SSF7, CS_SSF8, CS_SSF9, CS_SSF10, CS_SSF11, CS_SSF12, CS_SSF13, CS_SSF14,
        CS_SSF15, CS_SSF16, CS_SSF17, CS_SSF18, CS_SSF19, CS_SSF20, CS_SSF21, CS_SSF22, CS_SSF23,
        CS_SSF24, CS_SSF25, enNumVariables,
        /// <summary>
        /// The second group restarts at 100 so the two ranges never overlap: Histology = 100
        /// through CSVer_Original = 107, and enNumOtherVariable = 108 is one past it.
        /// </summary>
        Histology = 100, Site, Behavior, Grade, Age, LVI, YearDx, CSVer_Original, enNumOtherVariable,
    }

    /// <summary>
    /// Every DllImport in this file names this constant, so the library file name changes in one
    /// place.
    /// </summary>
    internal const string CStageLibrary = "cstage.dll";

    /// <summary>
    /// Text results come back as raw sbyte pointers with no string marshalling, so callers must
    /// read the characters themselves; csLoadDLL_V2 forwards to these card-free imports.
    /// </summary>
    [DllImport(CStageLibrary)] internal static extern sbyte* GetVersion();
    [DllImport(CStageLibrary)] internal static extern sbyte* GetTimeStamp_Describe();
    [DllImport(CStageLibrary)] internal static extern sbyte* GetAllSchemaIdentifyingInfo();
    [DllImport(CStageLibrary)] internal static extern int GetNumSchemas_Describe();
    [DllImport(CStageLibrary)] internal static extern int GetSchemaNumber_Describe(sbyte* hist, sbyte* site, sbyte* ssf25);
    /// <summary>
    /// U1 marshals the return as a single byte rather than the default 4-byte Win32 BOOL.
    /// </summary>
    [DllImport(CStageLibrary)] [return: MarshalAs(UnmanagedType.U1)] internal static extern bool IsCodeValid_Describe(int iSchemaNumber, int iFieldNum, sbyte* sCode);
    /// <summary>
    /// bLoadDefaults is passed as a single byte, matching the U1 return marshalling above.
    /// </summary>
    [DllImport(CStageLibrary)] internal static extern void SetupSchemaIDTable(sbyte* sSchemaIDFileName, [MarshalAs(UnmanagedType.U1)] bool bLoadDefaults);

    /// <summary>
    /// Makes a zeroed object of the given size in unmanaged memory, with a blank (all spaces) card
    /// at offset 208. Null when the staging library cannot be reached.
    /// </summary>
    internal static void* Create(int iSize, int iCardSize)
    {
        // Calling GetVersion is a probe whose result is discarded: the first call to an import
        // loads the library and binds the export, so a missing library or entry point shows up
        // here and Create returns null before allocating anything.
        try
        {
            GetVersion();
        }
        catch (DllNotFoundException)
        {
            return null;
        }
        catch (EntryPointNotFoundException)
        {
            return null;
        }

        // iSize must be at least 208 + iCardSize or the card fill below runs past the block; for
        // V1 that is 208 + 2204 = 2412 of 2416 bytes, for V2 208 + 3360 = 3568 of 3600, leaving
        // the V2 handle slot at 3588 outside the card.
        void* p = (void*)Marshal.AllocHGlobal(iSize);
        // AllocHGlobal does not clear memory, so the whole object is zeroed first, which also
        // leaves the V2 handle slot at 3588 zero.
        Module1.memset(p, 0, (uint)iSize);
        // This must run after the zeroing, or the zeroing would wipe the blank card; every card
        // byte becomes a space.
        Module1.memset((byte*)p + 208, ' ', (uint)iCardSize);
        // The caller owns the block and releases it only through Delete with bit 0 set.
        return p;
    }

    /// <summary>
    /// Scalar-deleting destructor: bit 0 of flags frees the object.
    /// </summary>
    internal static void Delete(void* p, uint flags)
    {
        // Only bit 0 is examined; with it clear nothing is freed. The block came from
        // AllocHGlobal, so FreeHGlobal is the matching release.
        if ((flags & 1) != 0)
            Marshal.FreeHGlobal((IntPtr)p);
    }
}

/// <summary>
/// Version 1 wrapper: a 2204-byte card at offset 208. Its calls are Module1's V1 functions (Module1.StagingV1.cs).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2416)]
public unsafe struct csLoadDLL_V1
{
    /// <summary>
    /// The V1 imports take the card pointer directly, so callers must pass the address at offset
    /// 208, as Module1.GetDatacardV1 supplies.
    /// </summary>
    [DllImport(csLoadDLL.CStageLibrary)] internal static extern int CalculateStaging_V1(datacard_v1* dc);
    [DllImport(csLoadDLL.CStageLibrary)] internal static extern sbyte* GetVarValue_V1(datacard_v1* dc, csLoadDLL.Variable eVariable);
    [DllImport(csLoadDLL.CStageLibrary)] internal static extern void SetVarValue_V1(datacard_v1* dc, csLoadDLL.Variable eVariable, sbyte* sValue);
    [DllImport(csLoadDLL.CStageLibrary)] internal static extern void SetBaselineCSValues_V1(datacard_v1* dc);

    /// <summary>
    /// Returns null when the library cannot be reached, so callers must check before use.
    /// </summary>
    internal static csLoadDLL_V1* Create() { return (csLoadDLL_V1*)csLoadDLL.Create(sizeof(csLoadDLL_V1), sizeof(datacard_v1)); }
}

/// <summary>
/// Version 2 wrapper: a 3360-byte card at offset 208, the library handle slot at 3588.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 3600)]
public unsafe struct csLoadDLL_V2
{
    private const string Lib = csLoadDLL.CStageLibrary;

    /// <summary>
    /// The EntryPoint strings must match the library's export names exactly, while the private
    /// managed names are free; the public instance methods below are the only way in.
    /// </summary>
    [DllImport(Lib, EntryPoint = "CalculateStaging_Decsribe")] private static extern int NativeCalculateStaging(datacard_v2* dc);
    [DllImport(Lib, EntryPoint = "ClearCacheDataCard")] private static extern int NativeClearCacheDataCard(datacard_v2* dc);
    [DllImport(Lib, EntryPoint = "GetVarValue")] private static extern sbyte* NativeGetVarValue(datacard_v2* dc, csLoadDLL.Variable eVariable);
    [DllImport(Lib, EntryPoint = "SetVarValue")] private static extern void NativeSetVarValue(datacard_v2* dc, csLoadDLL.Variable eVariable, sbyte* sValue);
    [DllImport(Lib, EntryPoint = "SetBaselineCSValues")] private static extern void NativeSetBaselineCSValues(datacard_v2* dc);
    /// <summary>
    /// Unlike the other card calls, this import takes the card pointer as an argument instead of
    /// this object's card.
    /// </summary>
    [DllImport(Lib, EntryPoint = "ValidateInputs_Describe")] private static extern int NativeValidateInputs(int iSchemaNumber, datacard_v2* dc, uint* input_flags, uint* ssf_flags);
    [DllImport(Lib, EntryPoint = "GetVarLength")] private static extern int NativeGetVarLength(csLoadDLL.Variable eVariable);
    [DllImport(Lib, EntryPoint = "GetErrorMessage")] private static extern sbyte* NativeGetErrorMessage();
    /// <summary>
    /// The s, t, r, c and n indexes go to the library unchanged, with no range check on this side.
    /// </summary>
    [DllImport(Lib, EntryPoint = "GetCodeString_Describe")] private static extern sbyte* NativeGetCodeString(int s, int t, int r, int c);
    [DllImport(Lib, EntryPoint = "GetCodeColumnHeader_Describe")] private static extern sbyte* NativeGetCodeColumnHeader(int s, int t, int c);
    [DllImport(Lib, EntryPoint = "GetDescriptionString_Describe")] private static extern sbyte* NativeGetDescriptionString(int s, int t, int r);
    [DllImport(Lib, EntryPoint = "GetDescriptionColHeader_Describe")] private static extern sbyte* NativeGetDescriptionColHeader(int s, int t);
    [DllImport(Lib, EntryPoint = "GetDisplayCode")] private static extern sbyte* NativeGetDisplayCode(int iList, sbyte* sStorage);
    [DllImport(Lib, EntryPoint = "GetNumSchemaNotes_Describe")] private static extern int NativeGetNumSchemaNotes(int s);
    [DllImport(Lib, EntryPoint = "GetNumTables_Describe")] private static extern int NativeGetNumTables(int s);
    [DllImport(Lib, EntryPoint = "GetNumRows_Describe")] private static extern int NativeGetNumRows(int s, int t);
    [DllImport(Lib, EntryPoint = "GetNumberTableNotes_Describe")] private static extern int NativeGetNumberTableNotes(int s, int t);
    [DllImport(Lib, EntryPoint = "GetNumberTableFootnotes_Describe")] private static extern int NativeGetNumberTableFootnotes(int s, int t);
    [DllImport(Lib, EntryPoint = "GetSchemaRevisionDate_Describe")] private static extern sbyte* NativeGetSchemaRevisionDate(int s);
    [DllImport(Lib, EntryPoint = "GetSchemaTitle")] private static extern sbyte* NativeGetSchemaTitle(int s);
    [DllImport(Lib, EntryPoint = "GetSchemaSubTitle")] private static extern sbyte* NativeGetSchemaSubTitle(int s);
    [DllImport(Lib, EntryPoint = "GetSchemaSiteSummary")] private static extern sbyte* NativeGetSchemaSiteSummary(int s);
    [DllImport(Lib, EntryPoint = "GetSchemaNote")] private static extern sbyte* NativeGetSchemaNote(int s, int n);
    [DllImport(Lib, EntryPoint = "GetTableNumber_Describe")] private static extern int NativeGetTableNumber(csLoadDLL.Variable eVariable);
    [DllImport(Lib, EntryPoint = "GetTableID")] private static extern sbyte* NativeGetTableID(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableTitle")] private static extern sbyte* NativeGetTableTitle(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTablePattern")] private static extern sbyte* NativeGetTablePattern(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableSubTitle")] private static extern sbyte* NativeGetTableSubTitle(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableFootnote")] private static extern sbyte* NativeGetTableFootnote(int s, int t, int n);
    [DllImport(Lib, EntryPoint = "GetTableCurrency")] private static extern int NativeGetTableCurrency(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableNote")] private static extern sbyte* NativeGetTableNote(int s, int t, int n);
    [DllImport(Lib, EntryPoint = "GetTableRevisionDate")] private static extern sbyte* NativeGetTableRevisionDate(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableRole")] private static extern int NativeGetTableRole(int s, int t);
    [DllImport(Lib, EntryPoint = "GetTableUsage")] private static extern int NativeGetTableUsage(int s, int t);

    /// <summary>
    /// Null when the library cannot be reached; the object size is 3600 and the card size is
    /// sizeof(datacard_v2).
    /// </summary>
    internal static csLoadDLL_V2* Create() { return (csLoadDLL_V2*)csLoadDLL.Create(sizeof(csLoadDLL_V2), sizeof(datacard_v2)); }

    /// <summary>
    /// Module1.GetDatacardV2 recomputes the card address on every access, so methods must be called
    /// through the pointer from Create: on a copied value, this has a different address and the
    /// card would be looked up inside the copy.
    /// </summary>
    private datacard_v2* Card
    {
        get { fixed (csLoadDLL_V2* self = &this) return Module1.GetDatacardV2(self); }
    }

    /// <summary>
    /// With bit 0 set the object is freed, after which this pointer and any card pointer taken from
    /// it must no longer be used.
    /// </summary>
    public void Delete(uint flags) { fixed (csLoadDLL_V2* self = &this) csLoadDLL.Delete(self, flags); }
    /// <summary>
    /// Each card call fetches Card afresh, so all of them act on the card at offset 208 of this
    /// object.
    /// </summary>
    public int CalculateStaging_Decsribe() { return NativeCalculateStaging(Card); }
    public int ClearCacheDataCard() { return NativeClearCacheDataCard(Card); }
    public sbyte* GetVarValue(csLoadDLL.Variable eVariable) { return NativeGetVarValue(Card, eVariable); }
    public void SetVarValue(csLoadDLL.Variable eVariable, sbyte* sValue) { NativeSetVarValue(Card, eVariable, sValue); }
    public void SetBaselineCSValues() { NativeSetBaselineCSValues(Card); }
    /// <summary>
    /// The dc argument is used as given and Card is not consulted, so any card can be checked;
    /// input_flags and ssf_flags are passed straight through.
    /// </summary>
    public int ValidateInputs_Describe(int iSchemaNumber, datacard_v2* dc, uint* input_flags, uint* ssf_flags) { return NativeValidateInputs(iSchemaNumber, dc, input_flags, ssf_flags); }
    public int GetVarLength(csLoadDLL.Variable eVariable) { return NativeGetVarLength(eVariable); }
    public sbyte* GetErrorMessage() { return NativeGetErrorMessage(); }
    /// <summary>
    /// These forward to csLoadDLL's static imports, which need no card, so they behave the same
    /// whatever object they are called on.
    /// </summary>
    public sbyte* GetVersion() { return csLoadDLL.GetVersion(); }
    public sbyte* GetTimeStamp_Describe() { return csLoadDLL.GetTimeStamp_Describe(); }
    public sbyte* GetAllSchemaIdentifyingInfo() { return csLoadDLL.GetAllSchemaIdentifyingInfo(); }
    public int GetNumSchemas_Describe() { return csLoadDLL.GetNumSchemas_Describe(); }
    public int GetSchemaNumber_Describe(sbyte* hist, sbyte* site, sbyte* ssf25) { return csLoadDLL.GetSchemaNumber_Describe(hist, site, ssf25); }
    public bool IsCodeValid_Describe(int iSchemaNumber, int iFieldNum, sbyte* sCode) { return csLoadDLL.IsCodeValid_Describe(iSchemaNumber, iFieldNum, sCode); }
    public void SetupSchemaIDTable(sbyte* sSchemaIDFileName, bool bLoadDefaults) { csLoadDLL.SetupSchemaIDTable(sSchemaIDFileName, bLoadDefaults); }
    public sbyte* GetCodeString_Describe(int s, int t, int r, int c) { return NativeGetCodeString(s, t, r, c); }
    public sbyte* GetCodeColumnHeader_Describe(int s, int t, int c) { return NativeGetCodeColumnHeader(s, t, c); }
    public sbyte* GetDescriptionString_Describe(int s, int t, int r) { return NativeGetDescriptionString(s, t, r); }
    public sbyte* GetDescriptionColHeader_Describe(int s, int t) { return NativeGetDescriptionColHeader(s, t); }
    /// <summary>
    /// sStorage is passed through unchanged.
    /// </summary>
    public sbyte* GetDisplayCode(int iList, sbyte* sStorage) { return NativeGetDisplayCode(iList, sStorage); }
    public int GetNumSchemaNotes_Describe(int s) { return NativeGetNumSchemaNotes(s); }
    public int GetNumTables_Describe(int s) { return NativeGetNumTables(s); }
    public int GetNumRows_Describe(int s, int t) { return NativeGetNumRows(s, t); }
    public int GetNumberTableNotes_Describe(int s, int t) { return NativeGetNumberTableNotes(s, t); }
    public int GetNumberTableFootnotes_Describe(int s, int t) { return NativeGetNumberTableFootnotes(s, t); }
    public sbyte* GetSchemaRevisionDate_Describe(int s) { return NativeGetSchemaRevisionDate(s); }
    public sbyte* GetSchemaTitle(int s) { return NativeGetSchemaTitle(s); }
    public sbyte* GetSchemaSubTitle(int s) { return NativeGetSchemaSubTitle(s); }
    public sbyte* GetSchemaSiteSummary(int s) { return NativeGetSchemaSiteSummary(s); }
    public sbyte* GetSchemaNote(int s, int n) { return NativeGetSchemaNote(s, n); }
    public int GetTableNumber_Describe(csLoadDLL.Variable eVariable) { return NativeGetTableNumber(eVariable); }
    public sbyte* GetTableID(int s, int t) { return NativeGetTableID(s, t); }
    public sbyte* GetTableTitle(int s, int t) { return NativeGetTableTitle(s, t); }
    public sbyte* GetTablePattern(int s, int t) { return NativeGetTablePattern(s, t); }
    public sbyte* GetTableSubTitle(int s, int t) { return NativeGetTableSubTitle(s, t); }
    public sbyte* GetTableFootnote(int s, int t, int n) { return NativeGetTableFootnote(s, t, n); }
    public int GetTableCurrency(int s, int t) { return NativeGetTableCurrency(s, t); }
    public sbyte* GetTableNote(int s, int t, int n) { return NativeGetTableNote(s, t, n); }
    public sbyte* GetTableRevisionDate(int s, int t) { return NativeGetTableRevisionDate(s, t); }
    public int GetTableRole(int s, int t) { return NativeGetTableRole(s, t); }
    public int GetTableUsage(int s, int t) { return NativeGetTableUsage(s, t); }
}
