// Stand-in for the Infragistics.Win interface for the owner a selection strategy works for: selects, activates and drags its items.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    public interface ISelectionManager
    {
        ISelectionStrategy GetSelectionStrategy(ISelectableItem item);
        Control GetControl();
        bool ActivateItem(ISelectableItem item);
        bool SelectItem(ISelectableItem item, bool clearExistingSelection);
        bool SelectRange(ISelectableItem item, bool clearExistingSelection);
        void UnselectItem(ISelectableItem item, bool clearExistingSelection);
        void UnselectRange(ISelectableItem item, bool clearExistingSelection);
        ISelectableItem GetPivotItem(ISelectableItem item);
        void SetPivotItem(ISelectableItem item, bool isRangeSelect);
        void SetInitialSelection(ISelectableItem item);
        void ClearInitialSelection();
        bool IsItemSelectableWithCurrentSelection(ISelectableItem item);
        bool IsMaxSelectedItemsExceeded(ISelectableItem item);
        ISelectableItem ItemNearestPoint(Point point, ISelectableItem lastItem);
        void TranslateItem(ref ISelectableItem item);
        void EnterSnakingMode(ISelectableItem item);
        bool OnDragStart(ISelectableItem item, Point mousePosition);
        void OnDragMove(ref MouseMessageInfo msgInfo);
        void OnDragEnd(bool cancelled);
        void OnMouseUp(ref MouseMessageInfo msgInfo);
        bool DoesDragNeedScrollHorizontal(Point mousePosition, ref int timerInterval);
        bool DoesDragNeedScrollVertical(Point mousePosition, ref int timerInterval);
        void DoDragScrollHorizontal(int timerInterval);
        void DoDragScrollVertical(int timerInterval);
    }
}
