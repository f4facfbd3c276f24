// Stand-in for the Infragistics.Win utilities: timers, screens, screen capture and graphics copies the controls use.
using System;
using System.Drawing;
using System.Windows.Forms;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
    public static class Utilities
    {
        /// <summary>The trace category of grid-like controls.</summary>
        public const TraceCategory TraceCategoryGrid = TraceCategory.CombosAndGrids;

        public static Timer CreateTimer() { return new Timer(); }

        /// <summary>A timer that the container disposes.</summary>
        public static Timer CreateTimer(System.ComponentModel.IContainer container) { return new Timer(container); }

        /// <summary>The screen that holds the largest part of the rectangle.</summary>
        public static Screen ScreenFromRectangle(Rectangle rect) { return Screen.FromRectangle(rect); }

        /// <summary>A bitmap of the screen area.</summary>
        public static Bitmap CaptureScreen(Rectangle rect)
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, rect.Width), Math.Max(1, rect.Height));
            using (Graphics g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
            return bitmap;
        }

        /// <summary>Copies the source area of one graphics to the point of another, through their device contexts.</summary>
        public static void CopyGraphics(Graphics destination, Point destinationPoint, Graphics source, Rectangle sourceRect)
        {
            IntPtr destDC = IntPtr.Zero, srcDC = IntPtr.Zero;
            try
            {
                destDC = destination.GetHdc();
                srcDC = source.GetHdc();
                NativeWindowMethods.BitBltApi(destDC, destinationPoint.X, destinationPoint.Y, sourceRect.Width, sourceRect.Height,
                    srcDC, sourceRect.X, sourceRect.Y, NativeWindowMethods.SRCCOPY);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, TraceCategory.Drawing, System.Diagnostics.TraceLevel.Info);
            }
            finally
            {
                if (srcDC != IntPtr.Zero)
                    source.ReleaseHdc(srcDC);
                if (destDC != IntPtr.Zero)
                    destination.ReleaseHdc(destDC);
            }
        }
    }
}
