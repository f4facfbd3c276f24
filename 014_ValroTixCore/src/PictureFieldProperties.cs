namespace ValroTix.Core
{
    /// <summary>
    /// A class representing the properties of a picture field.
    /// </summary>
    public class PictureFieldProperties
    {
        /// <summary>
        /// Gets or sets a value indicating whether the picture should be automatically resized.
        /// </summary>
        public bool AutoResize { get; set; }

        /// <summary>
        /// Gets or sets the width of the picture.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height of the picture.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Constructor for the <see cref="PictureFieldProperties"/> class.
        /// </summary>
        public PictureFieldProperties()
        {

        }
    }
}
