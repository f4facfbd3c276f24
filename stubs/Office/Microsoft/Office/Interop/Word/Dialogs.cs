// Stand-in for Word's built-in dialogs (Microsoft.Office.Interop.Word.Dialogs).
namespace Microsoft.Office.Interop.Word
{
    public interface Dialogs
    {
        Dialog this[WdWordDialog Index] { get; }
    }
}
