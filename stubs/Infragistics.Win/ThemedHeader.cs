// Stand-in for the Infragistics.Win themed header: draws with the "HEADER" uxtheme class (Windows SDK part and state numbers).
using System.Drawing;

namespace Infragistics.Win
{
    public class ThemedHeader : ThemeItemBase
    {
        public enum HeaderItemType { NormalItem = 1, FilterHighlightItem = 2 }

        internal ThemedHeader() : base("HEADER") { }

        public bool DrawHeaderItem(HeaderItemType itemType, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState buttonState)
        {
            return this.DrawThemeBackground(ref drawParams, (int)itemType, State(buttonState), rect, clipRect);
        }

        private static int State(UIElementButtonState buttonState)
        {
            if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver) return 3;
            if ((buttonState & UIElementButtonState.MouseOver) != 0) return 2;
            return 1;
        }
    }
}
