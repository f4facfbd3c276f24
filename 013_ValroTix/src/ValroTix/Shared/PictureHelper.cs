/*
 * Converts images to and from Base64 text and resizes them with GDI+. ImageToBase64 always encodes
 * as PNG. GetImageFromString reverses it, but first passes the text through FixBase64ForImage, so
 * input with a PNG or JPEG data-URI header also decodes. ResizeImage is independent of the other
 * methods and returns a new bitmap that the caller must dispose.
 */
using System;
using System.Text;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace ValroTix.Shared
{
    public static class PictureHelper
    {
        /// <summary>
        /// Stretches the whole source onto a canvas of exactly maxWidth by maxHeight, without
        /// keeping the aspect ratio. For example, a 400x200 image resized to 100x100 is scaled by
        /// 0.25 across and 0.5 down.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int maxWidth, int maxHeight)
        {

                //  计算矩形边界
                var scalingRect = new Rectangle(0, 0, maxWidth, maxHeight);

                var bmp = new Bitmap(maxWidth, maxHeight);

                bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                using (var graph = Graphics.FromImage(bmp))
                {
                    //  绘图

                    graph.CompositingMode = CompositingMode.SourceCopy;

                    graph.CompositingQuality = CompositingQuality.HighQuality;

                    graph.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    graph.SmoothingMode = SmoothingMode.HighQuality;

                    graph.PixelOffsetMode = PixelOffsetMode.HighQuality;



                    using (var attr = new ImageAttributes())

                    {

                        // Flipped tiling at the edges stops bicubic sampling from pulling in empty
                        // pixels outside the source, which would otherwise draw a faint border
                        // around the result.
                        attr.SetWrapMode(WrapMode.TileFlipXY);

                        graph.DrawImage(image, scalingRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);

                    }

                }



                return bmp;

        }

        public static string ImageToBase64(Image image)
        {
            if (image == null)
                return "";

            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);


                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static System.Drawing.Image GetImageFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            
            var binDate = Convert.FromBase64String(FixBase64ForImage(value));
            

            using (var ms = new MemoryStream(binDate))
            {
                //resims yüklenirkene resim kalıcı olarak dosyaya kitleniyor.
                //bundan dolayı yandaoku bir metod yazıldu. Bilinçli olarak. 
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
                {
                    // Copies into a new Bitmap because a GDI+ image read from a stream needs that
                    // stream to stay open, and ms is disposed when the method returns.
                    return new Bitmap((Image)(Bitmap)image);
                }
            }


        }

        /// <summary>
        /// Only the PNG and JPEG prefixes are removed. Any other data-URI header stays in the text
        /// and makes Convert.FromBase64String throw a FormatException.
        /// </summary>
        public static string FixBase64ForImage(string image)
        {
            System.Text.StringBuilder sbText = new System.Text.StringBuilder(image, image.Length);
            sbText.Replace("data:image/png;base64,", string.Empty);
            sbText.Replace("data:image/jpeg;base64,", string.Empty);
            return sbText.ToString();
        }
    }
}
