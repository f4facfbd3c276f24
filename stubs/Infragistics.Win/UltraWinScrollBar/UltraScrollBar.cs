// Stand-in for the Infragistics.Win.UltraWinScrollBar scroll bar control: a scroll bar element over a ScrollBarInfo, with the scroll context menu.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class UltraScrollBar : UltraControlBase
    {
        private readonly ScrollBarInfo scrollBarInfo;
        private ScrollBarControlUIElement controlElement;

        public UltraScrollBar()
        {
            this.scrollBarInfo = new ScrollBarInfo(this, Orientation.Horizontal, null);
            this.ContextMenu = new ScrollContextMenu(this);
        }

        public ScrollBarInfo ScrollBarInfo { get { return this.scrollBarInfo; } }

        public Orientation Orientation
        {
            get { return this.scrollBarInfo.Orientation; }
            set { this.scrollBarInfo.Orientation = value; }
        }

        /// <summary>Moves the value to where the point, in client coordinates, lies along the track.</summary>
        public void ScrollHere(Point point)
        {
            UIElement track = this.ControlUIElement.GetDescendant(typeof(ScrollTrackUIElement));
            if (track == null)
                return;
            Rectangle thumb = this.scrollBarInfo.GetScrollThumbRect(track.Rect);
            this.scrollBarInfo.StartThumbDrag(thumb.Width / 2, thumb.Height / 2);
            this.scrollBarInfo.ThumbDragMove((ScrollTrackUIElement)track, point.X, point.Y);
            this.scrollBarInfo.EndThumbDrag();
        }

        protected override Size DefaultSize
        {
            get { return new Size(120, SystemInformation.HorizontalScrollBarHeight); }
        }

        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.controlElement == null)
                    this.controlElement = new ScrollBarControlUIElement(this);
                return this.controlElement;
            }
        }

        private class ScrollBarControlUIElement : ControlUIElementBase
        {
            private readonly ScrollBarUIElement scrollBarElement;

            public ScrollBarControlUIElement(UltraScrollBar control) : base(control, control)
            {
                this.scrollBarElement = new ScrollBarUIElement(this, control.scrollBarInfo);
            }

            protected override void PositionChildElements()
            {
                this.ChildElements.Clear();
                this.scrollBarElement.Rect = this.RectInsideBorders;
                this.ChildElements.Add(this.scrollBarElement);
            }
        }
    }
}
