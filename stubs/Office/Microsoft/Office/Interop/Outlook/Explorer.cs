// Stand-in for an Outlook main window (Microsoft.Office.Interop.Outlook.Explorer): the folder it shows and the items selected in it.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Explorer : ExplorerEvents_10_Event
    {
        Application Application { get; }

        string Caption { get; }

        MAPIFolder CurrentFolder { get; set; }

        Selection Selection { get; }

        object ActiveInlineResponse { get; }
    }
}
