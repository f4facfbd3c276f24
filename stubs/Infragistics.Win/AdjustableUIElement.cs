// Stand-in for the Infragistics.Win adjustable element: an element whose right or bottom edge is a sizing area.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract class AdjustableUIElement : UIElement
    {
        private const int EdgeWidth = 3;
        private readonly bool supportsLeftRightAdjustments;
        private readonly bool supportsUpDownAdjustments;

        protected AdjustableUIElement(UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments) : base(parent)
        {
            this.supportsLeftRightAdjustments = supportsLeftRightAdjustments;
            this.supportsUpDownAdjustments = supportsUpDownAdjustments;
        }

        public override bool Adjustable { get { return true; } }

        public bool SupportsLeftRightAdjustments { get { return this.supportsLeftRightAdjustments; } }

        public bool SupportsUpDownAdjustments { get { return this.supportsUpDownAdjustments; } }

        /// <summary>True within a few pixels of the right edge, or of the bottom edge, as the element allows.</summary>
        public override bool PointInAdjustableArea(Point point)
        {
            Rectangle rect = this.Rect;
            if (!rect.Contains(point))
                return false;
            return (this.supportsLeftRightAdjustments && point.X >= rect.Right - EdgeWidth)
                || (this.supportsUpDownAdjustments && point.Y >= rect.Bottom - EdgeWidth);
        }

        public override Cursor GetAdjustableCursor(Point point)
        {
            if (this.supportsLeftRightAdjustments && point.X >= this.Rect.Right - EdgeWidth)
                return Cursors.SizeWE;
            return this.supportsUpDownAdjustments ? Cursors.SizeNS : null;
        }
    }
}
