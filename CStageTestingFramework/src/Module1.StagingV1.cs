using System;

#pragma warning disable 1591

/// <summary>
/// The version 1 engine calls of csDll_v1, forwarded to the staging library with the card at
/// offset 208 (GetDatacardV1).
/// </summary>
internal unsafe partial class Module1
{
    internal static void* DeleteV1(csLoadDLL_V1* dll, uint flags) { csLoadDLL.Delete(dll, flags); return dll; }
    internal static int CalculateStagingV1(csLoadDLL_V1* dll) { return csLoadDLL_V1.CalculateStaging_V1(GetDatacardV1(dll)); }
    internal static int CalculateStagingV1(csLoadDLL_V1* dll, datacard_v1* dc) { return csLoadDLL_V1.CalculateStaging_V1(dc); }
    internal static sbyte* GetAllSchemaIdentifyingInfoV1(csLoadDLL* dll) { return csLoadDLL.GetAllSchemaIdentifyingInfo(); }
    internal static bool IsCodeValidV1(csLoadDLL_V1* dll, int iSchemaNumber, int iFieldNum, sbyte* sCode) { return csLoadDLL.IsCodeValid_Describe(iSchemaNumber, iFieldNum, sCode); }
    internal static int GetNumSchemasV1(csLoadDLL_V1* dll) { return csLoadDLL.GetNumSchemas_Describe(); }

    /// <summary>
    /// Version 1 schemas are found from histology and site alone: the discriminator is blank.
    /// </summary>
    internal static int GetSchemaNumberV1(csLoadDLL_V1* dll, sbyte* sHist, sbyte* sSite)
    {
        sbyte* sBlank = stackalloc sbyte[4];
        memset(sBlank, ' ', 3u);
        sBlank[3] = 0;
        return csLoadDLL.GetSchemaNumber_Describe(sHist, sSite, sBlank);
    }

    internal static sbyte* GetTimeStampV1(csLoadDLL_V1* dll) { return csLoadDLL.GetTimeStamp_Describe(); }
    internal static sbyte* GetVarValueV1(csLoadDLL_V1* dll, csLoadDLL.Variable eVarIndex) { return csLoadDLL_V1.GetVarValue_V1(GetDatacardV1(dll), eVarIndex); }
    internal static sbyte* GetVersionV1(csLoadDLL_V1* dll) { return csLoadDLL.GetVersion(); }
    internal static void SetBaselineCSValuesV1(csLoadDLL_V1* dll) { csLoadDLL_V1.SetBaselineCSValues_V1(GetDatacardV1(dll)); }
    internal static void SetupSchemaIDTableV1(csLoadDLL_V1* dll, sbyte* sSchemaIDFileName, bool bLoadDefaults) { csLoadDLL.SetupSchemaIDTable(sSchemaIDFileName, bLoadDefaults); }
    internal static void SetVarValueV1(csLoadDLL_V1* dll, csLoadDLL.Variable eVarIndex, sbyte* sValue) { csLoadDLL_V1.SetVarValue_V1(GetDatacardV1(dll), eVarIndex, sValue); }

    /// <summary>
    /// The staging library is loaded by the runtime's DllImport, not by LoadLibrary, so no module
    /// handle is held; a null handle is released at once (TRUE).
    /// </summary>
    internal static int FreeLibrary(void* hModule) { return hModule == null ? 1 : 0; }
}
