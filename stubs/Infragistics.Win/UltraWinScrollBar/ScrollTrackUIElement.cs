// Stand-in for the Infragistics.Win.UltraWinScrollBar scroll track: the area between the arrows that holds the thumb; a press on it pages toward the press.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollTrackUIElement : UIElement
    {
        private ScrollThumbUIElement thumb;

        public ScrollTrackUIElement(ScrollBarUIElement parent) : base(parent) { }

        private ScrollBarUIElement ScrollBar { get { return (ScrollBarUIElement)this.Parent; } }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ScrollBarLook look = this.ScrollBar.ScrollLook;
            if (look != null)
                look.ResolveScrollTrackAppearance(ref appearance, ref requestedProps);
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = SystemColors.ScrollBar;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();
            ScrollBarInfo info = this.ScrollBar.ScrollInfo;
            if (info == null || !info.EnabledResolved)
                return;
            if (this.thumb == null)
                this.thumb = new ScrollThumbUIElement(this);
            this.thumb.Rect = info.GetScrollThumbRect(this.Rect);
            this.ChildElements.Add(this.thumb);
        }

        /// <summary>A left press before the thumb pages back, after it pages on.</summary>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            ScrollBarInfo info = this.ScrollBar.ScrollInfo;
            if (e.Button != MouseButtons.Left || info == null || !info.EnabledResolved)
                return false;
            Rectangle thumbRect = info.GetScrollThumbRect(this.Rect);
            bool vertical = info.Orientation == Orientation.Vertical;
            bool before = vertical ? e.Y < thumbRect.Top : e.X < thumbRect.Left;
            info.LargeIncrement(vertical ? (before ? ScrollButton.Up : ScrollButton.Down) : (before ? ScrollButton.Left : ScrollButton.Right));
            info.EndScroll();
            return true;
        }
    }
}
