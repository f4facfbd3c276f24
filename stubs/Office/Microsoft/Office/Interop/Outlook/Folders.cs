// Stand-in for Outlook's folder collection (Microsoft.Office.Interop.Outlook.Folders), 1-based, also indexed by name.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Folders : IEnumerable
    {
        int Count { get; }

        MAPIFolder this[object Index] { get; }
    }
}
