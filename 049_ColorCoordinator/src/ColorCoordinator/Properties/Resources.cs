using System.Drawing;

namespace ColorCoordinator.Properties
{
    /// <summary>
    /// The plug-in's images: the menu icon and the logo, blank placeholders (the first commit holds no image).
    /// </summary>
    internal static class Resources
    {
        internal static Icon S8rf5Mng62()
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
                return Icon.FromHandle(bitmap.GetHicon());
        }

        internal static Bitmap kgilogo => new Bitmap(64, 64);
    }
}
