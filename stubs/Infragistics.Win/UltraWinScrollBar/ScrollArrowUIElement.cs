// Stand-in for the Infragistics.Win.UltraWinScrollBar scroll arrow: a scroll bar's arrow button; its click scrolls by a small step.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollArrowUIElement : ScrollButtonUIElement
    {
        public ScrollArrowUIElement(UIElement parent, ScrollButton direction) : base(parent, direction) { }

        public ScrollButton Direction { get { return this.ScrollButtonType; } }
    }
}
