// Stand-in for the Infragistics.Win interface for a provider of a dependent text element's text and layout.
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
    public interface IUIElementTextProvider : IUIElementProvider
    {
        string GetText(DependentTextUIElement element);
        bool IsMultiLine(DependentTextUIElement element);
        void GetTextPadding(DependentTextUIElement element, ref Size padding);
        void AdjustTextDisplayRect(DependentTextUIElement element, ref Rectangle displayRect);
        bool IsVertical(DependentTextUIElement element);
        bool WrapText(DependentTextUIElement element);
        HotkeyPrefix HotkeyPrefix(DependentTextUIElement element);
    }
}
