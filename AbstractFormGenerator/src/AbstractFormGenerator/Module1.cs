// The program's Word helper: find and replace over the whole active document.
using System.Reflection;
using Microsoft.Office.Interop.Word;

internal static class Module1
{
    /// <summary>
    /// Replaces every findText with replaceText, searching from the selection (ReplaceTextInWordDoc
    /// moves it to the start first).
    /// </summary>
    internal static void ReplaceAll(Application oWord, object findText, object replaceText)
    {
        object oMissing = Missing.Value;
        object oReplaceAll = WdReplace.wdReplaceAll;
        oWord.Selection.Find.Execute(ref findText, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
            ref oMissing, ref oMissing, ref oMissing, ref replaceText, ref oReplaceAll);
    }
}
