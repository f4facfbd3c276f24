// Stand-in for the Infragistics.Win themed button: draws with the "BUTTON" uxtheme class (Windows SDK part and state numbers).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class ThemedButton : ThemeItemBase
    {
        private const int PushButtonPart = 1, RadioButtonPart = 2, CheckBoxPart = 3;

        internal ThemedButton() : base("BUTTON") { }

        /// <summary>The theme's border colour of a hot push button.</summary>
        public Color ButtonAccentColor { get { return this.GetThemeColor(PushButtonPart, 2, ThemeColorProperty.BORDERCOLOR); } }

        private static int State(UIElementButtonState buttonState)
        {
            if ((buttonState & UIElementButtonState.Inactive) != 0) return 4;
            if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver) return 3;
            if ((buttonState & UIElementButtonState.MouseOver) != 0) return 2;
            return 1;
        }

        public bool DrawPushButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, bool isToggle)
        {
            int state = State(buttonState);
            if (isToggle && state == 1 && (buttonState & UIElementButtonState.StateButtonDown) != 0)
                state = 3;
            return this.DrawThemeBackground(ref drawParams, PushButtonPart, state, rect, clipRect);
        }

        /// <summary>Check box states come in fours: unchecked, checked, then mixed.</summary>
        public bool DrawCheckBox(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState, CheckState checkState)
        {
            int offset = checkState == CheckState.Checked ? 4 : checkState == CheckState.Indeterminate ? 8 : 0;
            return this.DrawThemeBackground(ref drawParams, CheckBoxPart, State(buttonState) + offset, rect, clipRect);
        }

        public bool DrawRadioButton(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState)
        {
            int offset = (buttonState & UIElementButtonState.StateButtonDown) != 0 ? 4 : 0;
            return this.DrawThemeBackground(ref drawParams, RadioButtonPart, State(buttonState) + offset, rect, clipRect);
        }
    }
}
