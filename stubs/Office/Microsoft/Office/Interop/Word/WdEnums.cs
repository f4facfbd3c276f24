// Stand-in for Word's enumerations (Microsoft.Office.Interop.Word.Wd*) that callers pass.
namespace Microsoft.Office.Interop.Word
{
    public enum WdWordDialog
    {
        wdDialogFilePrint = 88,
    }

    public enum WdPrintOutRange
    {
        wdPrintAllDocument = 0,
    }

    public enum WdPrintOutPages
    {
        wdPrintAllPages = 0,
    }

    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
    }
}
