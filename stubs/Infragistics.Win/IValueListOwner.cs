// Stand-in for the Infragistics.Win interface for the owner of a dropped down value list.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IValueListOwner
    {
        Control Control { get; }
        Control EditControl { get; }
        ImageList ImageList { get; }
        Size SizeOfImages { get; }
        ValueListsCollection ValueLists { get; }
        bool IsDropDownList { get; }
        void OnCloseUp();
        void OnListGotFocus();
        void OnSelectedItemChanged();
        void OnSelectionChangeCommitted();
        void ResolveValueListAppearance(ref AppearanceData appData, AppearancePropFlags requestedProps);
    }
}
