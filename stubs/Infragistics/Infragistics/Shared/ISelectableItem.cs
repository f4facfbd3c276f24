// Stand-in for the Infragistics.Shared selectable item: an item a selection strategy can select.
namespace Infragistics.Shared
{
    public interface ISelectableItem
    {
        bool IsSelectable { get; }
        bool IsTabStop { get; }
        bool IsDraggable { get; }
        bool IsSelected { get; }
    }
}
