// Stand-in for the Word interop assembly: only the members the program calls, working on the
// document's text (Open reads the file's text, Find.Execute replaces in it, SaveAs writes it).
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

    public enum WdSaveFormat { wdFormatDocument = 0 }

    public class Application
    {
        internal Document ActiveDocument;

        public Application()
        {
            Documents = new Documents(this);
            Selection = new Selection(this);
        }

        public Documents Documents { get; }

        public Selection Selection { get; }

        public void Quit(ref object SaveChanges) { ActiveDocument = null; }
    }

    public class Documents
    {
        private readonly Application gApp;

        internal Documents(Application oApp) { gApp = oApp; }

        public Document Open(ref object FileName) { return gApp.ActiveDocument = new Document(File.ReadAllText((string)FileName)); }
    }

    public class Document
    {
        internal string Text;

        internal Document(string sText) { Text = sText; }

        /// <summary>
        /// FileFormat is ignored and the text is written back as plain text, unlike Word, which
        /// saves in the format asked for.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat) { File.WriteAllText((string)FileName, Text); }

        /// <summary>
        /// Does nothing here, unlike Word, where Close closes the document.
        /// </summary>
        public void Close(ref object SaveChanges) { }
    }

    public class Selection
    {
        private readonly Application gApp;
        internal int Start;

        internal Selection(Application oApp) { gApp = oApp; Find = new Find(this); }

        internal Document Document { get { return gApp.ActiveDocument; } }

        public Find Find { get; }

        /// <summary>
        /// End is ignored here, unlike Word, which selects from Start to End; only Start bounds the
        /// search.
        /// </summary>
        public void SetRange(int Start, int End) { this.Start = Start; }
    }

    public class Find
    {
        private readonly Selection gSelection;

        internal Find(Selection oSelection) { gSelection = oSelection; }

        /// <summary>
        /// Word's order of the first eleven arguments; only FindText, ReplaceWith and Replace are
        /// used. Searches from the selection's start; true when the text was found.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace)
        {
            Document oDoc = gSelection.Document;
            string sFind = (string)FindText, sWith = (string)ReplaceWith;
            int iAt = oDoc.Text.IndexOf(sFind, gSelection.Start, System.StringComparison.Ordinal);
            if (iAt < 0)
                return false;
            WdReplace eReplace = Replace is WdReplace e ? e : WdReplace.wdReplaceNone;
            if (eReplace == WdReplace.wdReplaceAll)
                oDoc.Text = oDoc.Text.Substring(0, iAt) + oDoc.Text.Substring(iAt).Replace(sFind, sWith);
            else if (eReplace == WdReplace.wdReplaceOne)
                oDoc.Text = oDoc.Text.Substring(0, iAt) + sWith + oDoc.Text.Substring(iAt + sFind.Length);
            return true;
        }
    }
}
