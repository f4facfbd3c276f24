// Stand-in for Outlook's folder item events (Microsoft.Office.Interop.Outlook.ItemsEvents_Event) and their handler delegates.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);

    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);

    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;

        event ItemsEvents_ItemChangeEventHandler ItemChange;

        event ItemsEvents_ItemRemoveEventHandler ItemRemove;
    }
}
