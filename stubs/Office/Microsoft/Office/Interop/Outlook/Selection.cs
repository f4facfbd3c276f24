// Stand-in for the items selected in an Outlook explorer (Microsoft.Office.Interop.Outlook.Selection), 1-based.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Selection : IEnumerable
    {
        int Count { get; }

        object this[object Index] { get; }
    }
}
