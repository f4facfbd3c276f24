// Stand-in for the items of an Outlook folder (Microsoft.Office.Interop.Outlook.Items), 1-based; adding or removing raises its events.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Items : ItemsEvents_Event, IEnumerable
    {
        int Count { get; }

        object this[object Index] { get; }

        object Add(object Type = null);
    }
}
