// Stand-in for a Word document (Microsoft.Office.Interop.Word.Document); DocumentClass is the in-memory one.
namespace Microsoft.Office.Interop.Word
{
    public interface Document : _Document
    {
    }
}
