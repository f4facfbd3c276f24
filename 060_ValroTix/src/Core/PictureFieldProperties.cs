/*
 * Holds picture sizing options: an auto-resize flag plus integer width and height.
 */
namespace ValroTix.Core
{
    public class PictureFieldProperties
    {
        private bool autoResize;
        private int width;
        private int height;

        public bool AutoResize
        {
            get { return autoResize; }
            set { autoResize = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Defaults are false, 0 and 0; no setter checks for negative sizes.
        /// </summary>
        public PictureFieldProperties()
        {
        }
    }
}
