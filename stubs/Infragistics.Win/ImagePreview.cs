// Stand-in for the Infragistics.Win image preview: shows an image at ImageSize pixels, each pixel enlarged to fill the control, with a grid between them.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class ImagePreview : PictureBox
    {
        private Size imageSize = new Size(16, 16);

        public Size ImageSize
        {
            get { return this.imageSize; }
            set { this.imageSize = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Rectangle client = this.ClientRectangle;
            if (this.Image == null || this.imageSize.Width <= 0 || this.imageSize.Height <= 0)
            {
                base.OnPaint(pe);
                return;
            }
            pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
            pe.Graphics.DrawImage(this.Image, client, new Rectangle(Point.Empty, this.imageSize), GraphicsUnit.Pixel);
            using (Pen grid = new Pen(this.ForeColor))
            {
                for (int x = 1; x < this.imageSize.Width; x++)
                {
                    int px = client.X + client.Width * x / this.imageSize.Width;
                    pe.Graphics.DrawLine(grid, px, client.Top, px, client.Bottom);
                }
                for (int y = 1; y < this.imageSize.Height; y++)
                {
                    int py = client.Y + client.Height * y / this.imageSize.Height;
                    pe.Graphics.DrawLine(grid, client.Left, py, client.Right, py);
                }
            }
        }
    }
}
