// Stand-in for the Infragistics.Win interface for a provider of a UI element's borders, cursor and appearance.
using System.Windows.Forms;

namespace Infragistics.Win
{
    public interface IUIElementProvider
    {
        UIElementBorderStyle GetBorderStyle(UIElement element);
        Border3DSide GetBorderSides(UIElement element);
        Cursor GetCursor(UIElement element);
        void InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
    }
}
