// Stand-in for one of Word's built-in dialogs (Microsoft.Office.Interop.Word.Dialog).
namespace Microsoft.Office.Interop.Word
{
    public interface Dialog
    {
        int Display(ref object TimeOut);

        void Execute();
    }
}
