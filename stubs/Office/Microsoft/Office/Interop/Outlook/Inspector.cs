// Stand-in for an Outlook item window (Microsoft.Office.Interop.Outlook.Inspector): the item it shows.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Inspector : InspectorEvents_10_Event
    {
        Application Application { get; }

        string Caption { get; }

        object CurrentItem { get; }
    }
}
