using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// UIElement that powers the behavior 
    /// that allows the user to resize an activity if it 
    /// spans multiple days
    /// </summary>
    public class ResizableMultiDayActivityUIElement : AdjustableUIElement
    {
        /// <summary>
        /// UIElement that powers the behavior 
        /// that allows the user to resize an activity if it 
        /// spans multiple days
        /// </summary>
        public ResizableMultiDayActivityUIElement( UIElement parent ) : base(parent, true, false)
        {
            
        }
        /// <summary>
        /// Determines whether a point exists in an adjustable area.
        /// </summary>
        /// <param name="point">The point used to determine whether it is in the adjustable area.</param>
        /// <returns>Returns true if the point exists in an adjustable area.</returns>
        public override bool PointInAdjustableArea(Point point)
        {
            // Because && binds tighter than ||, the vertical bounds are checked only for the right
            // edge. The left test passes for any Y within 3 pixels of the left edge.
            if (point.X >= this.Rect.Left-3 && point.X <= this.Rect.Left+3 || point.X >= this.Rect.Right-3 && point.X <= this.Rect.Right+3 && point.Y >= this.Rect.Top && point.Y <= this.Rect.Bottom)
                return true;

            return false;
        }

        private bool isRightResize = false;
        private bool isLeftResize = false;

        /// <summary>
        /// Indicates whether the point exists in the adjustable area.
        /// </summary>
        /// <param name="point"> </param>
        /// <returns></returns>
        protected bool PointInLeftAdjustableArea(Point point)
        {
            // A point counts as on the left edge when it is within 3 pixels on either side of it
            // and within the element's vertical bounds.
            if (point.X >= this.Rect.Left-3 && point.X <= this.Rect.Left+3 && point.Y >= this.Rect.Top && point.Y <= this.Rect.Bottom)
                return true;

            return false;
        }

        /// <summary>
        /// Indicates whether the point exists in the adjustable area.
        /// </summary>
        /// <param name="point"> </param>
        /// <returns></returns>
        protected bool PointInRightAdjustableArea(Point point)
        {
            // A point counts as on the right edge when it is within 3 pixels on either side of it
            // and within the element's vertical bounds.
            if (point.X >= this.Rect.Right-3 && point.X <= this.Rect.Right+3 && point.Y >= this.Rect.Top && point.Y <= this.Rect.Bottom)
                return true;

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this element is adjustable or not.
        /// </summary>
        public override bool Adjustable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Retrieves the cursor used when dragging. 
        /// </summary>
        /// <param name="point"></param>
        /// <returns>The cursor to use for the current point.</returns>
        public override Cursor GetAdjustableCursor(Point point)
        {
            // Always return SizeWE. If we do not, a Not Allowed cursor will sometimes be displayed when attempting to drag
            // the end of an activity on the first or last day of the month view.
            return Cursors.SizeWE;
        }

        /// <summary>
        /// Gets or sets a value for whether or not this is the right side of the activty for the row.
        /// </summary>
        public bool IsRightResize
        {
            get { return this.isRightResize; }
            set { this.isRightResize = value; }
        }

        /// <summary>
        /// Gets or sets a value for whether or not this is the left side of the activty for the row.
        /// </summary>
        public bool IsLeftResize
        {
            get { return this.isLeftResize; }
            set { this.isLeftResize = value; }
        }
    }
}
