// Stand-in for the Word application (Microsoft.Office.Interop.Word._Application); ApplicationClass is the in-memory one.
namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        string Name { get; }

        Document ActiveDocument { get; }

        Dialogs Dialogs { get; }

        object WordBasic { get; }
    }
}
