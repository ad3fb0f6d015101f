using System;

#pragma warning disable 1591

/// <summary>
/// The version 1 engine calls of csDll_v1, forwarded to the staging library with the card at
/// offset 208 (GetDatacardV1).
/// </summary>
internal unsafe partial class Module1
{
    internal static void* bvi(csLoadDLL_V1* c, uint d) { csLoadDLL.Delete(c, d); return c; }
    internal static int bzu(csLoadDLL_V1* c) { return csLoadDLL_V1.CalculateStaging_V1(GetDatacardV1(c)); }
    internal static int bzu(csLoadDLL_V1* c, datacard_v1* dc) { return csLoadDLL_V1.CalculateStaging_V1(dc); }
    internal static sbyte* bvz(csLoadDLL* c) { return csLoadDLL.GetAllSchemaIdentifyingInfo(); }
    internal static bool bzz(csLoadDLL_V1* c, int iSchemaNumber, int iFieldNum, sbyte* sCode) { return csLoadDLL.IsCodeValid_Describe(iSchemaNumber, iFieldNum, sCode); }
    internal static int caa(csLoadDLL_V1* c) { return csLoadDLL.GetNumSchemas_Describe(); }

    /// <summary>
    /// Version 1 schemas are found from histology and site alone: the discriminator is blank.
    /// </summary>
    internal static int cad(csLoadDLL_V1* c, sbyte* sHist, sbyte* sSite)
    {
        sbyte* sBlank = stackalloc sbyte[4];
        memset(sBlank, ' ', 3u);
        sBlank[3] = 0;
        return csLoadDLL.GetSchemaNumber_Describe(sHist, sSite, sBlank);
    }

    internal static sbyte* cag(csLoadDLL_V1* c) { return csLoadDLL.GetTimeStamp_Describe(); }
    internal static sbyte* cai(csLoadDLL_V1* c, csLoadDLL.Variable eVarIndex) { return csLoadDLL_V1.GetVarValue_V1(GetDatacardV1(c), eVarIndex); }
    internal static sbyte* caj(csLoadDLL_V1* c) { return csLoadDLL.GetVersion(); }
    internal static void cao(csLoadDLL_V1* c) { csLoadDLL_V1.SetBaselineCSValues_V1(GetDatacardV1(c)); }
    internal static void cbb(csLoadDLL_V1* c, sbyte* sSchemaIDFileName, bool bLoadDefaults) { csLoadDLL.SetupSchemaIDTable(sSchemaIDFileName, bLoadDefaults); }
    internal static void cbc(csLoadDLL_V1* c, csLoadDLL.Variable eVarIndex, sbyte* sValue) { csLoadDLL_V1.SetVarValue_V1(GetDatacardV1(c), eVarIndex, sValue); }

    /// <summary>
    /// The staging library is loaded by the runtime's DllImport, not by LoadLibrary, so no module
    /// handle is held; a null handle is released at once (TRUE).
    /// </summary>
    internal static int FreeLibrary(void* hModule) { return hModule == null ? 1 : 0; }
}
