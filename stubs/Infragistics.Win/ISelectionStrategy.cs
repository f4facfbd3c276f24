// Stand-in for the Infragistics.Win interface for a selection strategy: turns mouse and key input on items into selection.
namespace Infragistics.Win
{
    public interface ISelectionStrategy
    {
        bool OnMouseMessage(Infragistics.Shared.ISelectableItem item, ref MouseMessageInfo msginfo);
        bool ProcessKeyBoardItem(Infragistics.Shared.ISelectableItem item, bool shift, bool control);
        bool ProcessKeyBoardItem(Infragistics.Shared.ISelectableItem item, bool shift, bool control, bool forceToggle);
        void OnCancelMode();
        bool IsMultiSelect { get; }
        bool IsSingleSelect { get; }
    }
}
