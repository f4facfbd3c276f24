// Stand-in for Outlook's item-window events (Microsoft.Office.Interop.Outlook.InspectorEvents_10_Event) and their handler delegates.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void InspectorEvents_10_CloseEventHandler();

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_CloseEventHandler Close;
    }
}
