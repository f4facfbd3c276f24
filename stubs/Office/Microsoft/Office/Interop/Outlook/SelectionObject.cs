// Stand-in for the items selected in an Outlook explorer: an in-memory list set by the host.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class SelectionObject : ComList<object>, Selection
    {
        internal SelectionObject(IEnumerable<object> items)
        {
            List.AddRange(items);
        }
    }
}
