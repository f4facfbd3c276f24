// Stand-in for the Infragistics.Win.UltraWinProgressBar progress bar control: fills the part of its width that Value is of the range.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : UltraControlBase
    {
        private ProgressUIElement element;
        private int minimum;
        private int maximum = 100;
        private int value;

        public int Minimum { get { return this.minimum; } set { this.minimum = value; this.Invalidate(); } }

        public int Maximum { get { return this.maximum; } set { this.maximum = value; this.Invalidate(); } }

        public int Value
        {
            get { return this.value; }
            set { this.value = Math.Max(this.minimum, Math.Min(this.maximum, value)); this.Invalidate(); }
        }

        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.element == null)
                    this.element = new ProgressUIElement(this);
                return this.element;
            }
        }

        private class ProgressUIElement : ControlUIElementBase
        {
            private readonly UltraProgressBar bar;

            public ProgressUIElement(UltraProgressBar bar) : base(bar, bar) { this.bar = bar; }

            public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Inset; } }

            protected override void DrawForeground(ref UIElementDrawParams drawParams)
            {
                Rectangle rect = this.RectInsideBorders;
                int range = this.bar.maximum - this.bar.minimum;
                if (range <= 0)
                    return;
                rect.Width = (int)((long)rect.Width * (this.bar.value - this.bar.minimum) / range);
                drawParams.Graphics.FillRectangle(SystemBrushes.Highlight, rect);
            }
        }
    }
}
