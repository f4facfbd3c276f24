using System.Drawing;

namespace GmailLauncher.Properties
{
    /// <summary>
    /// The plug-in's images. The button image is a blank placeholder (the first commit holds no image).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap GetImageBitmap() => new Bitmap(16, 16);
    }
}
