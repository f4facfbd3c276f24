// Stand-in for the vendor's owner-drawn menu item: draws itself with an image column in the style of the IG context menu that holds it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.WelviLia
{
    public class IGMenuItem : MenuItem
    {
        private const int TextGap = 6;
        private Image image;
        private int imageIndex = -1;

        public IGMenuItem() { this.OwnerDraw = true; }

        public IGMenuItem(string text) : base(text) { this.OwnerDraw = true; }

        public IGMenuItem(string text, EventHandler onClick) : base(text, onClick) { this.OwnerDraw = true; }

        public IGMenuItem(string text, MenuItem[] items) : base(text, items) { this.OwnerDraw = true; }

        public Image Image
        {
            get { return this.image; }
            set { this.image = value; }
        }

        /// <summary>The index of the image in the menu's ImageList, used when Image is not set.</summary>
        public int ImageIndex
        {
            get { return this.imageIndex; }
            set { this.imageIndex = value; }
        }

        private IGContextMenu Menu { get { return this.GetContextMenu() as IGContextMenu; } }

        private MenuStyle Style { get { return this.Menu != null ? this.Menu.StyleResolved : MenuStyle.Standard; } }

        private Size ImageSize { get { return this.Menu != null ? this.Menu.ImageSize : IGContextMenu.ImageSizeDefault; } }

        private Image ResolvedImage
        {
            get
            {
                if (this.image != null)
                    return this.image;
                ImageList list = this.Menu != null ? this.Menu.ImageList : null;
                return list != null && this.imageIndex >= 0 && this.imageIndex < list.Images.Count ? list.Images[this.imageIndex] : null;
            }
        }

        private string ShortcutText
        {
            get
            {
                if (this.Menu == null || !this.Menu.ShowShortcuts || !this.ShowShortcut || this.Shortcut == Shortcut.None)
                    return null;
                return TypeDescriptorText((Keys)this.Shortcut);
            }
        }

        private static string TypeDescriptorText(Keys keys)
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(keys);
        }

        private bool IsSeparator { get { return this.Text == "-"; } }

        private int ImageColumnWidth { get { return this.ImageSize.Width + 8; } }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            if (this.IsSeparator)
            {
                e.ItemHeight = 5;
                return;
            }
            Font font = SystemInformation.MenuFont;
            Size text = TextRenderer.MeasureText(e.Graphics, this.Text, font);
            string shortcut = this.ShortcutText;
            int shortcutWidth = shortcut != null ? TextRenderer.MeasureText(e.Graphics, shortcut, font).Width + 2 * TextGap : 0;
            e.ItemWidth = this.ImageColumnWidth + TextGap + text.Width + shortcutWidth + 3 * TextGap;
            e.ItemHeight = Math.Max(this.ImageSize.Height + 4, text.Height + 4);
        }

        /// <summary>
        /// Standard and Office2000 draw a system menu row; OfficeXP and Office2003 draw a shaded image column and
        /// a bordered highlight. A disabled item is highlighted only when the menu says so.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            MenuStyle style = this.Style;
            bool office = style == MenuStyle.OfficeXP || style == MenuStyle.Office2003;
            bool selected = (e.State & DrawItemState.Selected) != 0
                && (this.Enabled || this.Menu == null || this.Menu.HighlightDisableItemsResolved != DefaultableBoolean.False);
            // The text keeps its room when the item is given less width than it measured (Mono does not ask):
            // the image column then narrows.
            Font font = SystemInformation.MenuFont;
            int textWidth = 0;
            foreach (MenuItem item in this.Parent != null ? (System.Collections.IEnumerable)this.Parent.MenuItems : new MenuItem[] { this })
                if (item.Text != "-")
                    textWidth = Math.Max(textWidth, TextRenderer.MeasureText(e.Graphics, item.Text, font).Width);
            int columnWidth = Math.Max(0, Math.Min(this.ImageColumnWidth, bounds.Width - textWidth - 2 * TextGap));
            Rectangle column = new Rectangle(bounds.X, bounds.Y, columnWidth, bounds.Height);

            using (Brush back = new SolidBrush(office ? SystemColors.Window : SystemColors.Menu))
                g.FillRectangle(back, bounds);
            if (office)
            {
                if (style == MenuStyle.Office2003)
                    using (Brush band = new LinearGradientBrush(column, Office2003Colors.ToolbarGradientLight, Office2003Colors.ToolbarGradientDark, LinearGradientMode.Horizontal))
                        g.FillRectangle(band, column);
                else
                    using (Brush band = new SolidBrush(SystemColors.Control))
                        g.FillRectangle(band, column);
            }

            if (this.IsSeparator)
            {
                int y = bounds.Y + bounds.Height / 2;
                int left = office ? column.Right + TextGap : bounds.X + 2;
                g.DrawLine(SystemPens.ControlDark, left, y, bounds.Right - 2, y);
                return;
            }

            Color foreColor = !this.Enabled ? SystemColors.GrayText : SystemColors.MenuText;
            if (selected)
            {
                Rectangle highlight = bounds;
                if (office)
                {
                    highlight.Width -= 1;
                    highlight.Height -= 1;
                    using (Brush fill = new SolidBrush(XPItemColor.HighlightMouseOver))
                        g.FillRectangle(fill, highlight);
                    using (Pen border = new Pen(XPItemColor.HighlightBorder))
                        g.DrawRectangle(border, highlight);
                }
                else
                {
                    g.FillRectangle(SystemBrushes.Highlight, highlight);
                    if (this.Enabled)
                        foreColor = SystemColors.HighlightText;
                }
            }

            Image image = this.ResolvedImage;
            Size imageSize = this.ImageSize;
            Rectangle imageRect = new Rectangle(column.X + (column.Width - imageSize.Width) / 2, column.Y + (column.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
            if (image != null)
            {
                if (this.Enabled)
                    g.DrawImage(image, imageRect);
                else
                    ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, SystemColors.Menu);
            }
            else if (this.Checked)
                ControlPaint.DrawMenuGlyph(g, imageRect, this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark, foreColor, Color.Transparent);

            Rectangle textRect = new Rectangle(column.Right + TextGap, bounds.Y, bounds.Right - column.Right - 2 * TextGap, bounds.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                | ((e.State & DrawItemState.NoAccelerator) != 0 ? TextFormatFlags.HidePrefix : 0);
            TextRenderer.DrawText(g, this.Text, font, textRect, foreColor, flags);
            string shortcut = this.ShortcutText;
            if (shortcut != null)
                TextRenderer.DrawText(g, shortcut, font, textRect, foreColor, flags | TextFormatFlags.Right);
        }
    }
}
