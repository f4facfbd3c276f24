/*
 * Scales an image onto a new bitmap of a given size and converts images to and from PNG-encoded
 * base-64 text. ImageToBase64 and GetImageFromString are paired: GetImageFromString first removes
 * CRLF and CR line breaks with FixBase64ForImage, then decodes. Null or empty input gives an empty
 * string or null.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ValroTix.Shared
{
    public static class PictureHelper
    {
        #region Image Scaling
        /// <summary>
        /// Usage: imageUser.Image = PictureHelper.ResizeImage(imageUser.Image, 100, 100);
        /// </summary>
        public static Bitmap ResizeImage(Image imgToResize, int width, int height)
        {
            // The image is stretched to exactly width by height, so the aspect ratio is not kept:
            // a 200x100 source drawn at 100x100 is squeezed horizontally.
            Bitmap b = new Bitmap(width, height);
            Rectangle destRect = new Rectangle(0, 0, width, height);
            b.SetResolution(imgToResize.HorizontalResolution, imgToResize.VerticalResolution);
            using (Graphics graphicsInstance = Graphics.FromImage(b))
            {
                // SourceCopy overwrites destination pixels, alpha included, instead of blending
                // with the blank bitmap.
                graphicsInstance.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphicsInstance.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphicsInstance.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphicsInstance.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphicsInstance.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                using (ImageAttributes imgWrapMode = new ImageAttributes())
                {
                    // Mirroring at the edges stops bicubic sampling from pulling in empty pixels,
                    // which would leave a faint border.
                    imgWrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphicsInstance.DrawImage(imgToResize, destRect, 0, 0, imgToResize.Width, imgToResize.Height, GraphicsUnit.Pixel, imgWrapMode);
                }
            }
            return b;
        }
        #endregion Image Scaling

        #region Image To/From Base 64 String
        /// <summary>
        /// Image to base 64 string
        /// </summary>
        /// <param name="img">Image to convert</param>
        /// <returns>Base 64 string</returns>
        public static string ImageToBase64(Image img)
        {
            if (img == null)
            {
                // An empty string stands for no image; GetImageFromString maps it back to null.
                return "";
            }
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Base 64 string to image
        /// </summary>
        public static Image GetImageFromString(string base64String)
        {
            if (String.IsNullOrEmpty(base64String))
            {
                return null;
            }
            using (MemoryStream memoryStreamBase64 = new MemoryStream(Convert.FromBase64String(FixBase64ForImage(base64String))))
            {
                // Image.FromStream needs its stream kept open, so the picture is copied into a new
                // Bitmap before the stream is disposed.
                return new Bitmap(Image.FromStream(memoryStreamBase64));
            }
        }

        public static string FixBase64ForImage(string Image)
        {
            // Input must be non-null. GetImageFromString's empty check ensures this.
            StringBuilder sbText = new StringBuilder(Image, Image.Length);
            sbText.Replace("\r\n", string.Empty);
            sbText.Replace("\r", string.Empty);
            return sbText.ToString();
        }
        #endregion Image To String Base 64
    }
}
