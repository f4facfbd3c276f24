// Stand-in for the Infragistics.Win interface for a control of the library, as its main element sees it.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IUltraControl
    {
        Cursor DefaultCursor { get; }
        ISelectionManager SelectionManager { get; }
        IUIElementCreationFilter CreationFilter { get; }
        IUIElementCursorFilter CursorFilter { get; }
        IUIElementDrawFilter DrawFilter { get; }
        bool IsFlatMode { get; }
        bool SupportThemes { get; }
        void FireMouseEnterElement(UIElementEventArgs e);
        void FireMouseLeaveElement(UIElementEventArgs e);
    }
}
