// Stand-in for the Infragistics.Win interface for a value list an editor drops down and looks values up in.
using System.Drawing;

namespace Infragistics.Win
{
    public interface IValueList
    {
        bool IsDroppedDown { get; }
        bool ShouldDisplayImage { get; }
        bool ShouldDisplayText { get; }
        bool SortByValue { get; }
        int ItemCount { get; }
        int SelectedItemIndex { get; set; }
        bool DropDown(Rectangle cellAreaInScreenCoords, int index, string text);
        void CloseUp();
        void Activate(IValueListOwner owner);
        void DeActivate(IValueListOwner owner);
        object GetValue(int index);
        object GetValue(string text, ref int index);
        object GetValue(string text, ref int index, int beginAtIndex, bool partial);
        string GetText(object dataValue, ref int index);
        string GetText(int index);
        void MoveFirstItemLastItem(bool last);
        void MoveNextItemPreviousItem(bool previous);
        void ScrollPageUpPageDown(bool pageUp);
        void ResolveItemAppearance(int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags);
    }
}
