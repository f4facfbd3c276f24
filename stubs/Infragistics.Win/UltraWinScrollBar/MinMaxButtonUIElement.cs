// Stand-in for the Infragistics.Win.UltraWinScrollBar min/max button: a scroll bar button that goes to the first or last value; draws an arrow against a bar.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class MinMaxButtonUIElement : ScrollButtonUIElement
    {
        public MinMaxButtonUIElement(UIElement parent, ScrollButton direction) : base(parent, direction)
        {
            this.AutoScrollEnabled = false;
        }

        public ScrollButton Direction { get { return this.ScrollButtonType; } }

        public void Reset(ScrollButton direction)
        {
            this.ScrollButtonType = direction;
            this.DirtyChildElements(false);
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            base.DrawForeground(ref drawParams);
            Rectangle rect = this.RectInsideBorders;
            rect.Inflate(-rect.Width / 4, -rect.Height / 4);
            Color color = drawParams.AppearanceData.GetForeColor(this.Enabled);
            using (Pen pen = new Pen(color))
            {
                switch (this.Direction)
                {
                    case ScrollButton.Up: drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top); break;
                    case ScrollButton.Down: drawParams.Graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom); break;
                    case ScrollButton.Left: drawParams.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom); break;
                    default: drawParams.Graphics.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom); break;
                }
            }
        }
    }
}
