// Stand-in for Outlook's explorer-window events (Microsoft.Office.Interop.Outlook.ExplorerEvents_10_Event) and their handler delegates.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();

    public delegate void ExplorerEvents_10_CloseEventHandler();

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;

        event ExplorerEvents_10_CloseEventHandler Close;
    }
}
