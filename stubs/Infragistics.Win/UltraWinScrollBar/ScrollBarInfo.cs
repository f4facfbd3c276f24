// Stand-in for the Infragistics.Win.UltraWinScrollBar scroll bar info: a scroll bar's range, value and steps; arrows, track and thumb move the value and raise Scroll.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarInfo : SubObjectBase
    {
        private const int MinimumThumbExtent = 8;
        private readonly object owner;
        private readonly AppearancesCollection appearances;
        private ScrollBarLook scrollBarLook;
        private Orientation orientation;
        private int minimum, maximum = 100, value, smallChange = 1, largeChange = 10;
        private bool visible = true, enabled = true;
        private int autoRepeatDelay = 50;
        private bool priorityScrolling;
        private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
        private int dragOffset;

        public event ScrollEventHandler Scroll;

        public event EventHandler ValueChanged;

        public ScrollBarInfo() : this(null, Orientation.Horizontal, null) { }

        public ScrollBarInfo(object owner, Orientation orientation, AppearancesCollection appearances)
        {
            this.owner = owner;
            this.orientation = orientation;
            this.appearances = appearances;
        }

        /// <summary>The object the scroll bar belongs to.</summary>
        public object Owner { get { return this.owner; } }

        public ScrollBarLook ScrollBarLook
        {
            get
            {
                if (this.scrollBarLook == null)
                {
                    this.scrollBarLook = new ScrollBarLook(this.appearances);
                    this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.scrollBarLook;
            }
            set
            {
                if (this.scrollBarLook == value)
                    return;
                if (this.scrollBarLook != null)
                    this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.scrollBarLook = value;
                if (value != null)
                    value.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                this.NotifyPropChange(ScrollBarPropertyIds.ScrollBarLook, null);
            }
        }

        public Orientation Orientation { get { return this.orientation; } set { this.Set(ref this.orientation, value, ScrollBarPropertyIds.Orientation); } }

        public int Minimum { get { return this.minimum; } set { this.Set(ref this.minimum, value, ScrollBarPropertyIds.Minimum); this.Value = this.value; } }

        public int Maximum { get { return this.maximum; } set { this.Set(ref this.maximum, value, ScrollBarPropertyIds.Maximum); this.Value = this.value; } }

        public int SmallChange { get { return this.smallChange; } set { this.Set(ref this.smallChange, Math.Max(0, value), ScrollBarPropertyIds.SmallChange); } }

        public int LargeChange { get { return this.largeChange; } set { this.Set(ref this.largeChange, Math.Max(0, value), ScrollBarPropertyIds.LargeChange); } }

        /// <summary>The highest value the thumb can reach: Maximum less one page.</summary>
        private int MaximumValue { get { return Math.Max(this.minimum, this.maximum - Math.Max(1, this.largeChange) + 1); } }

        /// <summary>The value, kept between Minimum and the highest value the thumb can reach.</summary>
        public int Value
        {
            get { return this.value; }
            set
            {
                int clamped = Math.Max(this.minimum, Math.Min(this.MaximumValue, value));
                if (clamped == this.value)
                    return;
                this.value = clamped;
                this.NotifyPropChange(ScrollBarPropertyIds.Value);
                EventHandler handler = this.ValueChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public bool Visible { get { return this.visible; } set { this.Set(ref this.visible, value, ScrollBarPropertyIds.Visible); } }

        public bool Enabled { get { return this.enabled; } set { this.Set(ref this.enabled, value, ScrollBarPropertyIds.Enabled); } }

        /// <summary>Enabled, and there is something to scroll.</summary>
        public bool EnabledResolved { get { return this.enabled && this.maximum > this.minimum; } }

        public int AutoRepeatDelay { get { return this.autoRepeatDelay; } set { this.Set(ref this.autoRepeatDelay, value, ScrollBarPropertyIds.AutoRepeatDelay); } }

        public bool PriorityScrolling { get { return this.priorityScrolling; } set { this.Set(ref this.priorityScrolling, value, ScrollBarPropertyIds.PriorityScrolling); } }

        public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } set { this.Set(ref this.buttonStyle, value, ScrollBarPropertyIds.ButtonStyle); } }

        public UIElementButtonStyle ButtonStyleResolved
        {
            get { return this.buttonStyle == UIElementButtonStyle.Default ? UIElementButtonStyle.Button : this.buttonStyle; }
        }

        /// <summary>Flat button styles draw the thumb's borders as if the mouse were over it.</summary>
        public bool ForceMouseOverBorders
        {
            get
            {
                UIElementButtonStyle style = this.ButtonStyleResolved;
                return style == UIElementButtonStyle.Flat || style == UIElementButtonStyle.Borderless;
            }
        }

        private void Set<T>(ref T field, T newValue, ScrollBarPropertyIds id)
        {
            if (object.Equals(field, newValue))
                return;
            field = newValue;
            this.NotifyPropChange(id);
        }

        /// <summary>Keeps the value in range after the bar's size or range changed.</summary>
        public void ScrollBarResized() { this.Value = this.value; }

        private static bool Decreases(ScrollButton direction) { return direction == ScrollButton.Up || direction == ScrollButton.Left; }

        public void SmallIncrement(ScrollButton direction)
        {
            bool down = Decreases(direction);
            this.ScrollBy(down ? -this.smallChange : this.smallChange, down ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
        }

        public void LargeIncrement(ScrollButton direction)
        {
            bool down = Decreases(direction);
            this.ScrollBy(down ? -this.largeChange : this.largeChange, down ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement);
        }

        /// <summary>Up or left goes to the first value, down or right to the last.</summary>
        public void MinMaxButtonPressed(ScrollButton direction)
        {
            if (Decreases(direction))
                this.ScrollTo(this.minimum, ScrollEventType.First);
            else
                this.ScrollTo(this.MaximumValue, ScrollEventType.Last);
        }

        public void EndScroll() { this.RaiseScroll(ScrollEventType.EndScroll, this.value); }

        /// <summary>Starts a drag with the mouse at the offset from the thumb's corner.</summary>
        public void StartThumbDrag(int offsetX, int offsetY)
        {
            this.dragOffset = this.orientation == Orientation.Vertical ? offsetY : offsetX;
        }

        /// <summary>Moves the value to where the thumb's corner would be for the mouse point in the track.</summary>
        public void ThumbDragMove(ScrollTrackUIElement track, int x, int y)
        {
            if (track == null)
                return;
            Rectangle trackRect = track.Rect;
            Rectangle thumb = this.GetScrollThumbRect(trackRect);
            bool vertical = this.orientation == Orientation.Vertical;
            int travel = vertical ? trackRect.Height - thumb.Height : trackRect.Width - thumb.Width;
            int position = (vertical ? y - trackRect.Y : x - trackRect.X) - this.dragOffset;
            int range = this.MaximumValue - this.minimum;
            int newValue = travel <= 0 ? this.minimum : this.minimum + (int)Math.Round((double)Math.Max(0, Math.Min(travel, position)) * range / travel);
            this.ScrollTo(newValue, ScrollEventType.ThumbTrack);
        }

        public void EndThumbDrag()
        {
            this.RaiseScroll(ScrollEventType.ThumbPosition, this.value);
            this.EndScroll();
        }

        /// <summary>The thumb: as long as a page is of the whole range (at least 8 pixels), placed by the value.</summary>
        public Rectangle GetScrollThumbRect(Rectangle trackRect)
        {
            if (!this.EnabledResolved)
                return Rectangle.Empty;
            bool vertical = this.orientation == Orientation.Vertical;
            int length = vertical ? trackRect.Height : trackRect.Width;
            int total = this.maximum - this.minimum + 1;
            int thumb = Math.Min(length, Math.Max(MinimumThumbExtent, (int)((long)length * Math.Max(1, this.largeChange) / Math.Max(1, total))));
            int range = this.MaximumValue - this.minimum;
            int offset = range <= 0 ? 0 : (int)((long)(length - thumb) * (this.value - this.minimum) / range);
            return vertical
                ? new Rectangle(trackRect.X, trackRect.Y + offset, trackRect.Width, thumb)
                : new Rectangle(trackRect.X + offset, trackRect.Y, thumb, trackRect.Height);
        }

        private void ScrollBy(int delta, ScrollEventType type) { this.ScrollTo(this.value + delta, type); }

        private void ScrollTo(int newValue, ScrollEventType type)
        {
            int clamped = Math.Max(this.minimum, Math.Min(this.MaximumValue, newValue));
            ScrollEventArgs e = this.RaiseScroll(type, clamped);
            this.Value = e.NewValue;
        }

        private ScrollEventArgs RaiseScroll(ScrollEventType type, int newValue)
        {
            ScrollEventArgs e = new ScrollEventArgs(type, this.value, newValue,
                this.orientation == Orientation.Vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
            ScrollEventHandler handler = this.Scroll;
            if (handler != null)
                handler(this, e);
            return e;
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            this.NotifyPropChange(ScrollBarPropertyIds.ScrollBarLook, propChange);
        }

        protected override void OnDispose()
        {
            if (this.scrollBarLook != null)
                this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
        }
    }
}
