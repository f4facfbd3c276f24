// Stand-in for an Outlook message store (Microsoft.Office.Interop.Outlook.Store): its id and default folders.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Store
    {
        string StoreID { get; }

        string DisplayName { get; }

        MAPIFolder GetRootFolder();

        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }
}
