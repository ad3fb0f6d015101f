// The program's jobs through its window, built as the program builds it (under Xvfb; run with
// userprofile and MONO_IOMAP=all set, as the README says). Blocking dialogs are not driven.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AbstractFormGenerator;
using Xunit;

/// <summary>
/// xUnit builds a new instance, and so a new form, for each test and calls Dispose after it, so no
/// selection or grid content carries from one test to the next.
/// </summary>
public class FormTests : IDisposable
{
    private readonly AbstractFormGeneratorForm gForm = new AbstractFormGeneratorForm();

    public void Dispose()
    {
        gForm.Dispose();
    }

    /// <summary>
    /// Reads a private instance field through reflection; the field must be declared on the
    /// object's runtime type, or GetField finds nothing.
    /// </summary>
    private T Get<T>(object o, string sName)
    {
        return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    private object Call(object o, string sName, params object[] args)
    {
        try
        {
            return o.GetType().GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }
        catch (TargetInvocationException ex)
        {
            // Invoke wraps whatever the method throws; rethrowing the inner exception lets
            // Assert.Throws<Exception>, which demands the exact type, see what the form itself
            // threw.
            throw ex.InnerException;
        }
    }

    private ComboBox Box(string sName) { return Get<ComboBox>(gForm, sName); }

    private string[] Codes(string sBox)
    {
        return Box(sBox).Items.Cast<AbstractTableGeneratorListItem>().Select(i => i.GetCode()).ToArray();
    }

    private void Choose(string sBox, string sCode)
    {
        ComboBox box = Box(sBox);
        // First throws when no item has the code. Setting SelectedItem changes SelectedIndex and
        // so raises the box's SelectedIndexChanged handlers as a user's pick would; the site test
        // relies on that to see the lists and label rebuilt.
        box.SelectedItem = box.Items.Cast<AbstractTableGeneratorListItem>().First(i => i.GetCode() == sCode);
    }

    private string Schema() { return Get<Label>(gForm, "lblSchemaValue").Text; }

    private DataGridView Grid()
    {
        // The grid sits in a private field of the form's own grid control, so it takes two
        // reflection reads.
        return Get<DataGridView>(Get<AbstractFormGeneratorGrid>(gForm, "abstractTableGeneratorGrid"), "dataGridView");
    }

    private DataGridViewRow Row(string sStartsWith)
    {
        // The first row whose column 1 text starts with the prefix wins, so "SSF1 " with its
        // trailing blank keeps SSF10 to SSF19 out, since their text goes on with a digit.
        return Grid().Rows.Cast<DataGridViewRow>().First(r => r.Cells[1].Value.ToString().StartsWith(sStartsWith));
    }

    private void Generate()
    {
        // Runs the Generate button's handler directly with a null sender instead of a real click.
        Call(gForm, "btnGenerateTable_Click", null, EventArgs.Empty);
    }

    [Fact]
    public void StartFillsTheListsTitleAndSchema()
    {
        Assert.Equal("Abstract Addendum Generator - CStage Version 02.05.50", gForm.Text);
        Assert.Equal(new[] { "C340", "C111", "C160", "C161", "C163", "C809" }, Codes("cmbBoxSites"));
        Assert.Equal(new[] { "8000", "8070", "8140" }, Codes("cmbBoxHistologies"));
        // C340 and 8000 are preselected and the label already shows Lung; Save stays off until a
        // grid is generated.
        Assert.Equal(0, Box("cmbBoxSites").SelectedIndex);
        Assert.Equal(0, Box("cmbBoxHistologies").SelectedIndex);
        Assert.Equal("Lung", Schema());
        Assert.False(Get<Button>(gForm, "btnSave").Enabled);
    }

    [Fact]
    public void SiteChangeRebuildsTheDiscriminatorsAndTheSchemaName()
    {
        Choose("cmbBoxSites", "C111");   // site and histology do not fix the schema
        // The three-blank entry stands for no discriminator; the label stays empty until 020 is
        // picked.
        Assert.Equal(new[] { "   ", "010", "020" }, Codes("cmbBoxDiscriminators"));
        Assert.Equal("", Schema());
        Choose("cmbBoxDiscriminators", "020");
        Assert.Equal("PharyngealTonsil", Schema());

        Choose("cmbBoxSites", "C160");   // Stomach: the 982 range
        Assert.Equal(new[] { "982" }, Codes("cmbBoxDiscriminators"));
        Assert.Equal("Stomach", Schema());
        Choose("cmbBoxSites", "C163");   // the same schema, the 981 range
        Assert.Equal(new[] { "981" }, Codes("cmbBoxDiscriminators"));
        Choose("cmbBoxSites", "C161");   // in neither range
        Assert.Equal(new[] { "   " }, Codes("cmbBoxDiscriminators"));

        Choose("cmbBoxSites", "C809");   // no schema
        Assert.Equal(new[] { "   " }, Codes("cmbBoxDiscriminators"));
        Assert.Equal("", Schema());
    }

    [Fact]
    public void GenerateFillsTheGridAndEnablesClearAndSave()
    {
        Generate();
        Assert.Equal("Primary Site: C340  Main bronchus", Row("Primary Site").Cells[1].Value);
        Assert.Equal("Schema: Lung", Row("Schema").Cells[1].Value);
        Assert.Equal("SSF1  Separate Tumor Nodules", Row("SSF1 ").Cells[1].Value);
        Assert.Equal("SSF24  Not Applicable", Row("SSF24").Cells[1].Value);
        Assert.True(Get<Button>(gForm, "btnClear").Enabled);
        Assert.True(Get<Button>(gForm, "btnSave").Enabled);
    }

    [Fact]
    public void GenerateWithoutASchemaFails()
    {
        Choose("cmbBoxSites", "C809");
        // Called with the three boxes' current items; with C809 no schema matches, so it throws
        // and Save stays disabled.
        Exception ex = Assert.Throws<Exception>(() => Call(gForm, "PopulateGridView",
            Box("cmbBoxSites").SelectedItem, Box("cmbBoxHistologies").SelectedItem, Box("cmbBoxDiscriminators").SelectedItem));
        Assert.Equal("Could not find schema for values selected in drop down boxes!", ex.Message);
        Assert.False(Get<Button>(gForm, "btnSave").Enabled);
    }

    [Fact]
    public void ClearDropsTypedCodes()
    {
        Generate();
        Row("SSF1 ").Cells[2].Value = "010";
        // Column 2 holds the typed code; Clear resets it to a single blank, not an empty string,
        // and keeps the caption.
        Call(gForm, "btnClear_Click", null, EventArgs.Empty);
        Assert.Equal(" ", Row("SSF1 ").Cells[2].Value);
        Assert.Equal("SSF1  Separate Tumor Nodules", Row("SSF1 ").Cells[1].Value);
    }

    [Fact]
    public void ExportsFillTheTemplateWithTheTypedCodes()
    {
        Choose("cmbBoxSites", "C163");
        Generate();
        Row("SSF1 ").Cells[2].Value = "001";
        // Column 3 takes free text, which must reach both exports too.
        Row("SSF1 ").Cells[3].Value = "nodes palpable";
        AbstractFormGeneratorGrid grid = Get<AbstractFormGeneratorGrid>(gForm, "abstractTableGeneratorGrid");
        string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(sDir);
        grid.ExportToHTML(Path.Combine(sDir, "a.html"));
        // With the Word stub the .doc is written as plain text, so ReadAllText can search it just
        // like the HTML.
        grid.ExportToWord(Path.Combine(sDir, "a.doc"));
        foreach (string sFile in new[] { "a.html", "a.doc" })
        {
            string sText = File.ReadAllText(Path.Combine(sDir, sFile));
            Assert.Contains("C163  Gastric antrum", sText);
            Assert.Contains("Stomach", sText);
            Assert.Contains("nodes palpable", sText);
            // 981 is the discriminator that C163 gets, as the site test shows.
            Assert.Contains("981", sText);
            Assert.DoesNotContain("Zzzz", sText);
            Assert.DoesNotContain("xxxxxxxxxx", sText);
        }
        Directory.Delete(sDir, true);
    }

    [Fact]
    public void AboutDateComesFromTheBuildsDateFile()
    {
        Stream oStream = typeof(AbstractFormGeneratorForm).Assembly.GetManifestResourceStream("dateFile.txt");
        // The first line holds a day name and a MM/dd/yyyy date, split on blanks; both the parse
        // and the day name use the current culture.
        string sLine = new StreamReader(oStream).ReadLine();
        DateTime oDate = DateTime.ParseExact(sLine.Split(' ')[1], "MM/dd/yyyy", null);
        Assert.Equal(oDate.ToString("dddd"), sLine.Split(' ')[0]);
        Assert.Equal(oDate.ToString("MMMM dd, yyyy"), Call(gForm, "CreateDateString", sLine));
        Assert.NotNull(typeof(AbstractFormGeneratorForm).Assembly.GetManifestResourceStream("about.htm"));
    }
}
