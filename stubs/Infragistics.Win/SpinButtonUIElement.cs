// Stand-in for the Infragistics.Win spin button element: two scroll buttons (up/down or left/right) that spin a value, with an optional element between them.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class SpinButtonUIElement : UIElement
    {
        private Orientation orientation;
        private readonly int autoRepeatDelay;
        private readonly int initialDelay;
        private SpinButtonTypes spinButtonTypes = SpinButtonTypes.NextOrPreviousItem;

        public SpinButtonUIElement(Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay) : base(parent)
        {
            this.orientation = orientation;
            this.autoRepeatDelay = autoRepeatDelay;
            this.initialDelay = initialDelay;
        }

        public Orientation Orientation
        {
            get { return this.orientation; }
            set
            {
                if (this.orientation == value)
                    return;
                this.orientation = value;
                this.DirtyChildElements();
            }
        }

        /// <summary>Which pairs of buttons are shown: first/last outermost, then page, then item.</summary>
        public SpinButtonTypes SpinButtonTypes
        {
            get { return this.spinButtonTypes; }
            set
            {
                if (this.spinButtonTypes == value)
                    return;
                this.spinButtonTypes = value;
                this.DirtyChildElements();
            }
        }

        protected internal virtual UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Button; } }

        /// <summary>An element shown between the two buttons, or null.</summary>
        protected virtual UIElement ContainedElement { get { return null; } }

        /// <summary>The room the contained element takes along the orientation.</summary>
        protected virtual int GetContainedElementExtent(int buttonCount, int totalExtent) { return 0; }

        protected virtual void SpinButtonClick(ScrollButton direction) { }

        protected virtual void SpinButtonClick(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            this.SpinButtonClick(direction);
        }

        protected virtual bool CanSpin(ScrollButton direction) { return this.Enabled; }

        protected virtual bool CanSpin(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            return this.CanSpin(direction);
        }

        protected internal virtual bool DrawThemedSpinButton(ref UIElementDrawParams drawParams) { return false; }

        protected internal virtual bool DrawSpinButtonForeground(ref UIElementDrawParams drawParams) { return false; }

        internal void OnSpin(SpinScrollButtonUIElement button)
        {
            if (this.CanSpin(button.Direction, button.SpinButtonType))
                this.SpinButtonClick(button.Direction, button.SpinButtonType);
            this.DirtyChildElements();
        }

        internal bool CanSpinButton(SpinScrollButtonUIElement button)
        {
            return this.CanSpin(button.Direction, button.SpinButtonType);
        }

        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

        protected override void PositionChildElements()
        {
            ArrayList old = new ArrayList(this.ChildElements);
            this.ChildElements.Clear();
            bool vertical = this.orientation == Orientation.Vertical;
            ScrollButton back = vertical ? ScrollButton.Up : ScrollButton.Left;
            ScrollButton forward = vertical ? ScrollButton.Down : ScrollButton.Right;
            ArrayList types = new ArrayList();
            foreach (SpinButtonTypes type in new SpinButtonTypes[] { SpinButtonTypes.FirstOrLast, SpinButtonTypes.NextOrPreviousPage, SpinButtonTypes.NextOrPreviousItem })
                if ((this.spinButtonTypes & type) != 0)
                    types.Add(type);
            if (types.Count == 0)
                types.Add(SpinButtonTypes.NextOrPreviousItem);

            Rectangle rect = this.RectInsideBorders;
            int total = vertical ? rect.Height : rect.Width;
            UIElement contained = this.ContainedElement;
            int middle = contained != null ? Math.Max(0, this.GetContainedElementExtent(2 * types.Count, total)) : 0;
            int button = Math.Max(0, (total - middle) / (2 * types.Count));
            int position = 0;
            foreach (SpinButtonTypes type in types)
                this.Place(old, back, type, vertical, rect, position++ * button, button);
            if (contained != null && middle > 0)
            {
                int start = types.Count * button;
                contained.Rect = vertical ? new Rectangle(rect.X, rect.Y + start, rect.Width, total - 2 * start)
                    : new Rectangle(rect.X + start, rect.Y, total - 2 * start, rect.Height);
                this.ChildElements.Add(contained);
            }
            for (int i = types.Count - 1; i >= 0; i--)
                this.Place(old, forward, (SpinButtonTypes)types[i], vertical, rect, total - (i + 1) * button, button);
        }

        private void Place(ArrayList old, ScrollButton direction, SpinButtonTypes type, bool vertical, Rectangle rect, int offset, int extent)
        {
            SpinScrollButtonUIElement element = null;
            foreach (object o in old)
            {
                SpinScrollButtonUIElement existing = o as SpinScrollButtonUIElement;
                if (existing != null && existing.Direction == direction && existing.SpinButtonType == type)
                {
                    element = existing;
                    break;
                }
            }
            if (element == null)
                element = new SpinScrollButtonUIElement(this, direction, type, this.autoRepeatDelay, this.initialDelay);
            element.Rect = vertical ? new Rectangle(rect.X, rect.Y + offset, rect.Width, extent) : new Rectangle(rect.X + offset, rect.Y, extent, rect.Height);
            element.Enabled = this.CanSpinButton(element);
            this.ChildElements.Add(element);
        }
    }
}
