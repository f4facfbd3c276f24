using System;
using System.Drawing;
using System.Windows.Forms;

namespace Act.Outlook.Sync
{
    /// <summary>A menu item that draws its image (if any) before its text; the default item's text is bold.</summary>
    internal class ImageMenuItem : MenuItem
    {
        private readonly Image image;

        public ImageMenuItem(string text, EventHandler onClick)
            : this(text, onClick, null)
        {
        }

        public ImageMenuItem(string text, EventHandler onClick, Image image)
            : base(text, onClick)
        {
            this.image = image;
            OwnerDraw = true;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            Size size = TextRenderer.MeasureText(Text, SystemInformation.MenuFont);
            e.ItemWidth = size.Width + 24;
            e.ItemHeight = Math.Max(size.Height, 16) + 4;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (image != null) e.Graphics.DrawImage(image, e.Bounds.Left + 2, e.Bounds.Top + 2, 16, 16);
            using (var font = new Font(SystemInformation.MenuFont, DefaultItem ? FontStyle.Bold : FontStyle.Regular))
                TextRenderer.DrawText(e.Graphics, Text, font, new Point(e.Bounds.Left + 22, e.Bounds.Top + 2), Enabled ? SystemColors.MenuText : SystemColors.GrayText);
        }
    }
}
