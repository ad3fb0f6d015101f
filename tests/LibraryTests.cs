// Tests of the staging library's own logic: format lines, managed cards and the NAACCR record.
using CStageTestingFramework.csDllUtilities;
using CStageTestingFramework.csNaaccrUtilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormatLineTests
{
    [Theory]
    [InlineData("8500", true)]   // inside a range
    [InlineData("8800", true)]   // low end
    [InlineData("9136", true)]   // high end
    [InlineData("8750", false)]  // between two ranges
    [InlineData("9140", false)]  // just past a range
    [InlineData("9700", true)]   // a single value
    [InlineData(" 8000 ", true)] // blanks around the value
    [InlineData("C160", false)]  // not a number
    public void ValueIsTestedAgainstEachRangeOfTheList(string sValue, bool bExpected)
    {
        csFormatLine line = new csFormatLine("8000-8713, 8800-9136,9141-9582,9700", "", "I");
        Assert.Equal(bExpected, line.GetIsInFormatLine(sValue));
    }
}

public class ManagedCardTests
{
    [Fact]
    public void V2CardFieldIsWrittenAndReadByName()
    {
        csManagedDataCardV2 dc = new csManagedDataCardV2();
        dc.SetValueOfProperty("site", "C160");
        dc.SetValueOfProperty("cs_ssf25", "981");
        Assert.Equal("C160", dc.GetValueOfProperty("site"));
        Assert.Equal("981", dc.GetValueOfProperty("cs_ssf25"));
        // The card's fields sit at the offsets the native card uses (SSF25 at 115, 3 bytes).
        Assert.Equal("981", dc.GetDataCard().Substring(115, 3));
        Assert.Null(dc.GetValueOfProperty("no_such_field"));
        string sCard = dc.GetDataCard();
        dc.SetValueOfProperty("site", ref sCard, "C341");   // the caller's card is changed
        Assert.Equal("C341", dc.GetValueOfProperty("site", sCard));
    }

    [Fact]
    public void V1CardKeepsTheDerivedFieldsWhereTheEngineWritesThem()
    {
        csManagedDataCardV1 dc = new csManagedDataCardV1();
        dc.SetValueOfProperty("stor_ss2000", "3");
        Assert.Equal(197, dc.GetDataCard().IndexOf('3'));
        Assert.IsType<csManagedDataCardV1>(new V1Engine().FillFromRecord(new csNaaccrLayout()));
    }

    private class V1Engine : csDll_v1
    {
        public csManagedDataCard FillFromRecord(csNaaccrLayout layout) { return FillManagedDataCard(layout); }
    }

    [Fact]
    public void NaaccrRecordFieldIsWrittenAndReadByName()
    {
        csNaaccrLayout layout = new csNaaccrLayout();
        layout.SetValueOfProperty("primarySite", "C340");
        layout.SetValueOfProperty("derivedAjcc6T", "1");
        Assert.Equal("C340", layout.GetValueOfProperty("primarySite"));
        Assert.Equal("C340", layout.GetValueOfProperty("400"));   // by NAACCR item number too
        Assert.Equal(" 1", layout.GetValueOfProperty("derivedAjcc6T"));
        Assert.Null(layout.GetValueOfProperty("noSuchItem"));
    }
}

public class LoadWithoutLibraryTests
{
    /// <summary>
    /// Loads the library in a domain whose folder holds no staging library.
    /// </summary>
    public class Loader : System.MarshalByRefObject
    {
        public bool Load() { return new csDll_v2().LoadDll("cstage.dll"); }
    }

    [Fact]
    public void LoadDllIsFalseWhereNoStagingLibraryIsPresent()
    {
        string sDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        System.IO.Directory.CreateDirectory(sDir);
        foreach (System.Type t in new[] { typeof(Loader), typeof(csDll_v2), typeof(Assert) })
            System.IO.File.Copy(t.Assembly.Location, System.IO.Path.Combine(sDir, System.IO.Path.GetFileName(t.Assembly.Location)));
        System.AppDomain domain = System.AppDomain.CreateDomain("no-cstage", null, new System.AppDomainSetup { ApplicationBase = sDir });
        try
        {
            Loader loader = (Loader)domain.CreateInstanceAndUnwrap(typeof(Loader).Assembly.FullName, typeof(Loader).FullName);
            Assert.False(loader.Load());
        }
        finally
        {
            System.AppDomain.Unload(domain);
            System.IO.Directory.Delete(sDir, true);
        }
    }
}
