// The staging library's jobs through csDll_v2 and csDll_v1, with the staging stand-in
// (stubs/cstage, libcstage.so beside the test assembly) loaded.
using System;
using System.IO;
using CStageTestingFramework.csDllUtilities;
using CStageTestingFramework.csNaaccrUtilities;
using Xunit;

public class StagingTests : IDisposable
{
    /// <summary>
    /// Each test gets a fresh wrapper; the constructor fails the test at once if the library can't
    /// be loaded.
    /// </summary>
    private readonly csDll_v2 gDll = new csDll_v2();

    public StagingTests()
    {
        Assert.True(gDll.LoadDll("cstage.dll"));
    }

    public void Dispose()
    {
        // Runs after every test, so a table read from a file by SchemaIdTableIsReadFromAFile is
        // not left in place for later tests.
        gDll.SetupSchemaIDTable("");   // back to the built-in Schema ID table
        gDll.RemoveDll();
    }

    /// <summary>
    /// A Lung, 7th edition card whose varying input is the extension: 100 stages, 123 is refused.
    /// </summary>
    private void SetLungCard(string sExtension)
    {
        gDll.SetSchemaIDInfo("Lung", CS_Edition.Edition_7th, true);
        gDll.SetVarValue(Variable.CS_Extension, sExtension);
        gDll.SetVarValue(Variable.CS_TSExtEval, "3");
        gDll.SetVarValue(Variable.CS_LymphNodes, "000");
        gDll.SetVarValue(Variable.CS_MetsAtDx, "00");
    }

    [Fact]
    public void LoadReadsVersionAndTimeStampAndRemoveReleases()
    {
        Assert.Equal(6, gDll.GetVersion().Length);
        Assert.NotEqual("", gDll.GetTimeStamp());
        // The path comes back exactly as passed to LoadDll.
        Assert.Equal("cstage.dll", gDll.GetDLLPath());
        gDll.RemoveDll();
        Exception ex = Assert.Throws<Exception>(() => gDll.GetVersion());
        Assert.Equal("CStage Dll not loaded.", ex.Message);
        // Loading works again after RemoveDll; this overload also takes a six-character string.
        Assert.True(gDll.LoadDll("cstage.dll", "020440"));
    }

    [Theory]
    [InlineData("C341", "   ", 1)]        // fixed by site and histology
    [InlineData("C111", "   ", 131072)]   // needs a discriminator: 2 * 65536
    [InlineData("C111", "020", 3)]        // the discriminator picks the schema
    [InlineData("C160", "   ", 4)]        // the 981/982 schema
    [InlineData("C809", "   ", 0)]        // no schema
    public void SchemaNumberComesFromSiteHistologyAndDiscriminator(string sSite, string sSSF25, int iExpected)
    {
        // Histology is fixed at 8140, so site and SSF25 decide; 0 means no schema.
        Assert.Equal(iExpected, gDll.GetSchemaNumber(sSite, "8140", sSSF25));
    }

    [Fact]
    public void SchemasAreNamedAndIdentified()
    {
        // Lung is 1, PharyngealTonsil 3 and Stomach 4 in these tests, matching their places in the
        // name list.
        Assert.Equal(4, gDll.GetNumSchemas());
        Assert.Equal(new object[] { "Lung", "Nasopharynx", "PharyngealTonsil", "Stomach" }, gDll.GetSchemaNames().ToArray());
        Assert.Equal("Stomach", gDll.GetSchemaName(4));
        // 131072 is a needs-discriminator result, not a schema number, so it has no name.
        Assert.Equal("", gDll.GetSchemaName(131072));
        csSchema oSchema = gDll.GetSchemaIdentyingInfo("PharyngealTonsil");
        Assert.Equal("020", oSchema.GetDiscriminator());
        Assert.True(oSchema.IsDiscriminatorNeeded());
        // An unknown name gives null here, while SetSchemaIDInfo throws on one.
        Assert.Null(gDll.GetSchemaIdentyingInfo("NoSuchSchema"));
        Assert.NotEqual("", gDll.GetSchemaTitle(1));
    }

    [Fact]
    public void TablesGiveSubtitlesCodesAndDescriptions()
    {
        int iTable = gDll.GetTableNumber(Variable.CS_SSF25);
        Assert.Equal(34, iTable);
        // Table 10 of schema 1 has the subtitle the form's grid shows on the Lung SSF1 row; table
        // 33's is padded blanks, hence Trim.
        Assert.Equal("Separate Tumor Nodules", gDll.GetTableSubTitle(1, 10));
        Assert.Equal("", gDll.GetTableSubTitle(1, 33).Trim());
        Assert.Equal(3, gDll.GetNumberRowsInTable(2, iTable));
        Assert.Equal("020", gDll.GetCodeString(2, iTable, 2, 1));
        Assert.Equal("Pharyngeal tonsil", gDll.GetDescriptionString(2, iTable, 2));
        // Failures come back as text: ERROR for fourth argument 2 on row 3, empty past the last
        // row.
        Assert.Equal("ERROR", gDll.GetCodeString(2, iTable, 3, 2));
        Assert.Equal("", gDll.GetCodeString(2, iTable, 4, 1));   // past the last row
    }

    [Fact]
    public void VariableIsSetReadAndCleared()
    {
        gDll.SetVarValue(Variable.Site, "C160");
        Assert.Equal("C160", gDll.GetVarValue(Variable.Site));
        // SetVarValue writes into the managed card, where the value reads back under the field
        // name site.
        Assert.Equal("C160", gDll.GetDatacard().GetValueOfProperty("site"));
        Assert.Equal(3, gDll.GetVarLength(Variable.CS_SSF25));
        gDll.ClearTheDataCard();
        Assert.Equal("", gDll.GetVarValue(Variable.Site).Trim());
    }

    [Fact]
    public void StagingDerivesFieldsIntoTheCard()
    {
        SetLungCard("100");
        // 0 is success; the derived T, its descriptor and the AJCC stage then sit on the card.
        Assert.Equal(0, gDll.CalculateStaging());
        csManagedDataCard dc = gDll.GetDatacard();
        Assert.Equal("10", dc.GetValueOfProperty("stor_t"));
        Assert.Equal("p", dc.GetValueOfProperty("stor_tdescr"));
        Assert.Equal("10", dc.GetValueOfProperty("stor_ajcc"));
    }

    [Fact]
    public void StagingRefusesAnInvalidCodeOrAMissingSchema()
    {
        SetLungCard("123");
        // An invalid code gives 2, leaves the derived T blank and sets an error message.
        Assert.Equal(2, gDll.CalculateStaging());
        Assert.Equal("", gDll.GetDatacard().GetValueOfProperty("stor_t").Trim());
        Assert.NotEqual("", gDll.GetErrorMessage());
        gDll.SetVarValue(Variable.Site, "C809");
        // A site with no schema gives 1.
        Assert.Equal(1, gDll.CalculateStaging());
    }

    [Fact]
    public unsafe void CodesAreValidatedAgainstTheSchemasTables()
    {
        Assert.True(gDll.GetIsCodeValid(1, (int)Variable.CS_Extension, "400"));
        Assert.False(gDll.GetIsCodeValid(1, (int)Variable.CS_Extension, "401"));
        csManagedDataCard dc = gDll.CreateABlankDataCard();
        dc.SetValueOfProperty("site", "C340");
        dc.SetValueOfProperty("histology", "8140");
        dc.SetValueOfProperty("cs_extension", "401");
        dc.SetValueOfProperty("cs_mets_at_dx", "00");
        uint input_flags, ssf_flags;
        // Two bit masks come back through pointers, hence unsafe; bit n-1 of input_flags stands
        // for variable n, so the bad extension sets its bit and the valid mets code leaves its bit
        // clear.
        int iInvalid = gDll.ValidateInputs(1, dc, &input_flags, &ssf_flags);
        Assert.True(iInvalid > 0);
        Assert.NotEqual(0u, input_flags & (1u << ((int)Variable.CS_Extension - 1)));
        Assert.Equal(0u, input_flags & (1u << ((int)Variable.CS_MetsAtDx - 1)));
    }

    [Fact]
    public void SchemaIdTableIsReadFromAFile()
    {
        string sFile = Path.GetTempFileName();
        // One row that sends C341 with 8140 to schema 4, as the next assertion checks.
        File.WriteAllText(sFile, "C340 C349 8000 9989 * 4\n");
        // false replaces the built-in table, so C160 now finds no schema.
        gDll.SetupSchemaIDTable(sFile, false);
        Assert.Equal(4, gDll.GetSchemaNumber("C341", "8140", "   "));
        Assert.Equal(0, gDll.GetSchemaNumber("C160", "8140", "   "));
        gDll.SetupSchemaIDTable(sFile, true);
        Assert.Equal(1, gDll.GetSchemaNumber("C341", "8140", "   "));   // the defaults come first
        File.Delete(sFile);
        // A missing file only sets an error message; the table from the previous call stays in
        // force.
        gDll.SetupSchemaIDTable(sFile, false);
        Assert.NotEqual("", gDll.GetErrorMessage());
        Assert.Equal(1, gDll.GetSchemaNumber("C341", "8140", "   "));   // table kept
    }

    [Fact]
    public void SchemaIdInfoPutsTheSchemaOnTheCard()
    {
        gDll.SetSchemaIDInfo("PharyngealTonsil", CS_Edition.Edition_7th, true);
        // With no arguments, GetSchemaNumber reads the schema just set on the card.
        Assert.Equal(3, gDll.GetSchemaNumber());
        Assert.Equal("999", gDll.GetVarValue(Variable.CS_Extension));   // baseline code
        Assert.Throws<Exception>(() => gDll.SetSchemaIDInfo("NoSuchSchema", CS_Edition.Edition_7th));
    }
}

public class StagingV1Tests : IDisposable
{
    private readonly csDll_v1 gDll = new csDll_v1();

    public StagingV1Tests()
    {
        Assert.True(gDll.LoadDll("cstage.dll"));
    }

    public void Dispose()
    {
        gDll.RemoveDll();
    }

    [Fact]
    public void V1StagesACardAndFillsTheRecord()
    {
        // Version 1 takes an empty discriminator here; C160 still gives Stomach.
        Assert.Equal(4, gDll.GetSchemaNumber("C160", "8140", ""));
        csNaaccrLayout layout = new csNaaccrLayout();
        layout.LoadADataCard(new string('9', layout.GetDataCard().Length));   // every input unknown
        layout.SetValueOfProperty("primarySite", "C341");
        layout.SetValueOfProperty("histologyIcdO3", "8140");
        // Stages straight from the NAACCR record; afterwards the record also carries the card's T
        // as derivedAjcc6T and the engine version as csVersionDerived.
        Assert.Equal(0, gDll.CalculateStaging(layout, true));
        Assert.Equal("99", gDll.GetDatacard().GetValueOfProperty("stor_t"));
        Assert.Equal("99", layout.GetValueOfProperty("derivedAjcc6T"));
        Assert.Equal(gDll.GetVersion(), layout.GetValueOfProperty("csVersionDerived"));
    }

    [Fact]
    public void V1StagesAManagedCard()
    {
        csManagedDataCard dc = gDll.CreateABlankDataCard();
        dc.LoadADataCard(new string('9', dc.GetDataCard().Length));
        dc.SetValueOfProperty("site", "C340");
        dc.SetValueOfProperty("histology", "8140");
        // Version 1 codes here are two characters where version 2 uses three; these stage to T 30.
        dc.SetValueOfProperty("cs_extension", "40");
        dc.SetValueOfProperty("cs_lymph_nodes", "00");
        Assert.Equal(0, gDll.CalculateStaging(dc));
        Assert.Equal("30", gDll.GetDatacard().GetValueOfProperty("stor_t"));
        Assert.Equal("", gDll.GetCodeString(1, 10, 1, 1));   // not in the version 1 engine
        gDll.RemoveDll();
        Assert.Throws<Exception>(() => gDll.CalculateStaging(dc));
    }
}
