// Stand-in for an Outlook folder (Microsoft.Office.Interop.Outlook.Folder), the MAPIFolder every folder here is.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Folder : MAPIFolder
    {
        Store Store { get; }
    }
}
