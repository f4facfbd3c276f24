// Stand-in for the Infragistics.Win interface for a filter that may change the cursor an element shows.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IUIElementCursorFilter
    {
        void BeforeSetCursor(UIElement element, bool adjustableArea, ref Cursor cursor);
    }
}
