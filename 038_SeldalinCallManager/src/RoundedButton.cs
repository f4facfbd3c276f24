// A flat button drawn as a rounded rectangle: a fill and an optional border in tints, and before the text an optional
// image, a round dot or a "play" triangle. It can size its width to its text (AutoWidth, FitWidth); a button that is not
// Interactive is a display pill that takes no clicks or focus.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class RoundedButton : Button
    {
        private int radius = 6;
        private Color fillTint = Color.White;
        private Color borderTint = Color.Empty;
        private Color leadingDot = Color.Empty;
        private Image leadingImage;
        private bool leadingPlay;
        private bool autoWidth;
        private bool interactive = true;
        private bool hover;

        public RoundedButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [DefaultValue(6)] public int Radius { get { return radius; } set { radius = value; Invalidate(); } }
        public Color FillTint { get { return fillTint; } set { fillTint = value; Invalidate(); } }
        public Color BorderTint { get { return borderTint; } set { borderTint = value; Invalidate(); } }
        /// <summary>A round dot before the text, in this colour (Color.Empty: none).</summary>
        public Color LeadingDot { get { return leadingDot; } set { leadingDot = value; Invalidate(); } }
        /// <summary>Draws the leading mark as a "play" triangle instead of a dot.</summary>
        public bool LeadingPlay { get { return leadingPlay; } set { leadingPlay = value; Invalidate(); } }
        public Image LeadingImage { get { return leadingImage; } set { leadingImage = value; FitIfAuto(); Invalidate(); } }
        [DefaultValue(24)] public int LeadingImageSize { get; set; } = 24;
        [DefaultValue(12)] public int LeadingImageGap { get; set; } = 12;
        /// <summary>Keeps the width fitted to the text whenever the text changes.</summary>
        public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; FitIfAuto(); } }

        /// <summary>False for a display pill: it takes no focus and its clicks go nowhere.</summary>
        public bool Interactive
        {
            get { return interactive; }
            set { interactive = value; SetStyle(ControlStyles.Selectable, value); TabStop = value; Cursor = value ? Cursors.Hand : Cursors.Default; }
        }

        /// <summary>Sets the width to the text plus the leading mark or image and the side padding.</summary>
        public void FitWidth()
        {
            int text = TextRenderer.MeasureText(Text ?? "", Font).Width;
            Width = text + LeadingWidth() + 2 * Math.Max(radius, 8);
        }

        private void FitIfAuto()
        {
            if (autoWidth) FitWidth();
        }

        private int LeadingWidth()
        {
            if (leadingImage != null) return LeadingImageSize + LeadingImageGap;
            if (!leadingDot.IsEmpty || leadingPlay) return 14;
            return 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitIfAuto();
        }

        protected override void OnClick(EventArgs e)
        {
            if (interactive) base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e) { hover = interactive; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Parent?.BackColor ?? BackColor);
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            Color fill = fillTint.IsEmpty ? BackColor : fillTint;
            if (!Enabled) fill = ControlPaint.Light(fill);
            else if (hover) fill = ControlPaint.Dark(fill, 0.05f);
            using (GraphicsPath path = RoundRect(bounds, radius))
            {
                using (var brush = new SolidBrush(fill)) g.FillPath(brush, path);
                if (!borderTint.IsEmpty)
                    using (var pen = new Pen(borderTint)) g.DrawPath(pen, path);
            }
            int lead = LeadingWidth();
            int textWidth = TextRenderer.MeasureText(Text ?? "", Font).Width;
            int left = Math.Max(2, (Width - textWidth - lead) / 2);
            int middle = Height / 2;
            Color ink = Enabled ? ForeColor : SystemColors.GrayText;
            if (leadingImage != null)
                g.DrawImage(leadingImage, left, middle - LeadingImageSize / 2, LeadingImageSize, LeadingImageSize);
            else if (leadingPlay)
                using (var brush = new SolidBrush(leadingDot.IsEmpty ? ink : leadingDot))
                    g.FillPolygon(brush, new[] { new Point(left, middle - 5), new Point(left, middle + 5), new Point(left + 8, middle) });
            else if (!leadingDot.IsEmpty)
                using (var brush = new SolidBrush(leadingDot)) g.FillEllipse(brush, left, middle - 4, 8, 8);
            TextRenderer.DrawText(g, Text, Font, new Rectangle(left + lead, 0, Width - left - lead, Height), ink,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.HidePrefix);
        }

        private static GraphicsPath RoundRect(Rectangle r, int radius)
        {
            int d = Math.Max(1, Math.Min(radius * 2, Math.Min(r.Width, r.Height)));
            var path = new GraphicsPath();
            path.AddArc(r.Left, r.Top, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Top, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.Left, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
