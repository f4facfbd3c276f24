// Stand-in for Outlook's open item windows (Microsoft.Office.Interop.Outlook.Inspectors), 1-based, with the NewInspector event.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public interface Inspectors : IEnumerable
    {
        int Count { get; }

        Inspector this[object Index] { get; }

        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }
}
