// Stand-in for the Infragistics.Win themed combo box: draws with the "COMBOBOX" uxtheme class (Windows SDK part and state numbers).
using System.Drawing;

namespace Infragistics.Win
{
    public class ThemedComboBox : ThemeItemBase
    {
        internal ThemedComboBox() : base("COMBOBOX") { }

        public bool DrawComboButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState)
        {
            return this.DrawThemeBackground(ref drawParams, 1, State(buttonState), rect, clipRect);
        }

        private static int State(UIElementButtonState buttonState)
        {
            if ((buttonState & UIElementButtonState.Inactive) != 0) return 4;
            if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver) return 3;
            if ((buttonState & UIElementButtonState.MouseOver) != 0) return 2;
            return 1;
        }
    }
}
