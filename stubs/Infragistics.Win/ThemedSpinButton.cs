// Stand-in for the Infragistics.Win themed spin button: draws with the "SPIN" uxtheme class (Windows SDK part and state numbers).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class ThemedSpinButton : ThemeItemBase
    {
        internal ThemedSpinButton() : base("SPIN") { }

        /// <summary>Parts: up, down, then right and left for a horizontal spin.</summary>
        public bool DrawSpinButton(ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState)
        {
            int part = direction == ScrollButton.Up ? 1 : direction == ScrollButton.Down ? 2 : direction == ScrollButton.Right ? 3 : 4;
            return this.DrawThemeBackground(ref drawParams, part, State(buttonState), rect, clipRect);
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
