// Stand-in for a Word document's variables (Microsoft.Office.Interop.Word.Variables): named texts kept with the document.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface Variables : IEnumerable
    {
        int Count { get; }

        Variable this[object Index] { get; }

        Variable Add(string Name, ref object Value);
    }
}
