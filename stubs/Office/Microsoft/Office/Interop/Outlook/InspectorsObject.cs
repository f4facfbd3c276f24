// Stand-in for Outlook's open item windows: an in-memory list that raises NewInspector.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class InspectorsObject : ComList<Inspector>, Inspectors
    {
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        internal void Add(Inspector inspector)
        {
            List.Add(inspector);
            NewInspector?.Invoke(inspector);
        }
    }
}
