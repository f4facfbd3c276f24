// Stand-in for the CRM host's branded image store: the branded images are not here, so each name gives a blank (transparent) placeholder.
using System.Drawing;

namespace Act.Shared.Images
{
    public static class ImageManager
    {
        public static Icon GetIcon(string name)
        {
            using (Bitmap blank = new Bitmap(32, 32))
                return Icon.FromHandle(blank.GetHicon());
        }

        public static Image GetImageFromIco(string name, ImageSize size)
        {
            return new Bitmap((int)size, (int)size);
        }

        public static Image GetImageByName(string name)
        {
            return new Bitmap(16, 16);
        }
    }
}
