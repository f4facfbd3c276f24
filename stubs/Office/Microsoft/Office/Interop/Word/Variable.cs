// Stand-in for one Word document variable (Microsoft.Office.Interop.Word.Variable).
namespace Microsoft.Office.Interop.Word
{
    public interface Variable
    {
        string Name { get; }

        string Value { get; set; }
    }
}
