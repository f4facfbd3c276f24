namespace Infragistics.Win
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	
    /// <summary>
    /// A UIElement class that draws button with image. 
    /// </summary>
    public class OptionButtonWithImageUIElement : OptionButtonUIElement
    {
        /// <summary>
        /// Created lazily by the ImageElement getter, so it is null until something reads that
        /// property, including HasImage.
        /// </summary>
        private ImageUIElement imageElement = null;
        private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;
        private bool positionImageInsideTextRect = false;

        /// <summary>
        /// Initializes a new <see cref="OptionButtonWithImageUIElement"/>
        /// </summary>
        /// <param name="parent">The parent of this element</param>
        public OptionButtonWithImageUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="OptionButtonWithImageUIElement"/>
        /// </summary>
        /// <param name="parent">The parent of this element</param>
        /// <param name="positionImageInsideTextRect">True to position the image inside the rect used to determine the size of the text.</param>
        public OptionButtonWithImageUIElement(UIElement parent, bool positionImageInsideTextRect)
            : base(parent)
        {
            // Assigned through the property rather than the field; both currently just store the
            // flag.
            this.PositionImageInsideTextRect = positionImageInsideTextRect;
        }

        /// <summary>
        /// Disposes of the object's resources.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.imageElement != null)
            {
                // The image element is owned by this button, so it is disposed here and the field
                // cleared so a later read of ImageElement builds a fresh one rather than returning
                // a disposed element.
                this.imageElement.Dispose();
                this.imageElement = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Computes rect of child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The list is emptied first so the image element inserted at the end of the previous
            // pass is not left behind next to the new text element.
            this.ChildElements.Clear();
            
            // This needs to go before we add the ImageElement to the ChildElements
            // since this will clear out the ChildElements
            base.PositionChildElements();
               
            // The image is placed relative to the text element's rect, so this runs only after the
            // base layout has sized the text.
            if (this.HasImage)
            {
                // Computed from the text rect before that rect is shrunk below; doing it
                // afterwards would shift the image along with the text.
                Rectangle imageRect = this.GetImageRectAligned();

                // When the image is to sit inside the text rect, the text keeps its full rect and
                // the two overlap; otherwise the text is moved out of the image's band.
                if (!this.PositionImageInsideTextRect
                    && this.HasTextElement)
                {

                    Rectangle textRect = this.textElement.Rect;

                    // MiddleCenter has no case here, so a centred image leaves the text rect
                    // unchanged apart from the offset further down.
                    switch (this.ImageAlign)
                    {
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomRight:
                        {
                            // The image takes the bottom band: only the height shrinks and Y stays
                            // put. For example a 40 high text rect with a 16 high image becomes 24
                            // high.
                            textRect.Height -= this.ImageElement.Rect.Height;
                            break;
                        }

                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopRight:
                        {
                            // The image takes the top band, so the text both loses the image
                            // height and starts that much lower.
                            textRect.Height -= this.ImageElement.Rect.Height;
                            textRect.Y += this.ImageElement.Rect.Height;

                            break;
                        }

                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleRight:
                        {
                            // The right side is reached here too, and the text is moved right
                            // first; the offset further down then moves it back by the image
                            // width.
                            textRect.Width -= this.ImageElement.Rect.Width;
                            textRect.X += this.ImageElement.Rect.Width;
                            break;
                        }
                    }

                    // For the left aligned cases the textRect is not offset
                    // back by the width of the image
                    if (this.ImageAlign != ContentAlignment.TopLeft
                        && this.ImageAlign != ContentAlignment.MiddleLeft
                        && this.ImageAlign != ContentAlignment.BottomLeft)
                    {
                        // For a MiddleRight image of width 16 the net effect is a rect 16 narrower
                        // at the original X, which leaves the right edge free for the image.
                        textRect.Offset(-this.ImageElement.Rect.Width, 0);
                    }

                    this.textElement.Rect = textRect;

                }

                // The image is clipped to the border-inner rect so an image larger than the button
                // never paints outside it; width or height may become zero or negative when the
                // image lies wholly outside.
                Rectangle r = this.RectInsideBorders;

                if (imageRect.X < r.X)
                    imageRect.X = r.X;

                if (imageRect.Y < r.Y)
                    imageRect.Y = r.Y;

                if (imageRect.Right > r.Right)
                    imageRect.Width -= imageRect.Right - r.Right;

                if (imageRect.Bottom > r.Bottom)
                    imageRect.Height -= imageRect.Bottom - r.Bottom;

                this.ImageElement.Rect = imageRect;                
                // Inserted at index 0 so the image is the first child, after the text element
                // added by the base layout.
                this.ChildElements.Insert(0, this.ImageElement);
            }
        }

        /// <summary>
        /// The <see cref="ImageUIElement"/> to display for this element.
        /// </summary>
        public ImageUIElement ImageElement
        {
            get
            {
                // Creating on first access means reading this property, even only to test
                // HasImage, allocates the image element.
                if (this.imageElement == null)
                    this.imageElement = new ImageUIElement(this, null);
                return this.imageElement;
            }
        }

        private bool HasImage
        {
            get
            {
                // Reads ImageElement, so this check also creates the image element if it does not
                // exist yet.
                return this.ImageElement.Image != null;
            }
        }

        private bool HasTextElement
        {
            get
            {
                return this.textElement != null;
            }
        }      
        
        /// <summary>
        /// Gets/sets a value indicating whether the image should be positioned inside the rect used to render 
        /// the text, or outside of it. This property allows the image and the text to be positioned independently.
        /// </summary>
        public bool PositionImageInsideTextRect
        {
            // Takes effect only at the next PositionChildElements; setting it does not dirty the
            // children.
            get
            {
                return this.positionImageInsideTextRect;
            }
            set
            {
                this.positionImageInsideTextRect = value;
            }
        }

		/// <summary>
		/// Sets the image to display for this element.
		/// </summary>
        public Image Image
        {
            set
            {
                // The element's rect is reset to the image's own size at origin zero;
                // PositionChildElements later moves it, and GetImageRectAligned relies on this
                // size for its offsets.
                this.ImageElement.Image = value;

                // Use the default zero coord. Otherwise the control could have negative coords.
                if ( this.HasImage )
                    this.ImageElement.Rect = new Rectangle( new Point( 0, 0 ), this.ImageElement.Image.Size );
                else
                    this.ImageElement.Rect = new Rectangle();                

                // Forces the layout to rerun so the text is moved around the new image or given
                // back its space.
                this.DirtyChildElements();
            }
            get
            {
                return this.ImageElement.Image;
            }
        }

        /// <summary>
        /// Gets/sets the alignment of the image
        /// </summary>
        public ContentAlignment ImageAlign
        {
            get
            {
                return this.imageAlign;
            }
            set
            {
                // Re-layout only on a real change so repeated assignments of the same alignment
                // stay cheap.
                if (value != this.imageAlign)
                {
                    this.imageAlign = value;
                    this.DirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Places the image, at its current size, against the text rect, or the border-inner rect
        /// when there is no text. For example a 16 by 16 image centred in a rect at X 10 and 100
        /// wide goes to X 10 + 50 - 8 = 52.
        /// </summary>
        private Rectangle GetImageRectAligned()
        {
            // Integer halves, so odd sizes round down and a centred image sits up to one pixel
            // left or above true centre.
            int imageWidth2 = this.ImageElement.Rect.Width / 2;
            int imageHeight2 = this.ImageElement.Rect.Height / 2;

            Rectangle imgRect = this.ImageElement.Rect;

            Rectangle r;

            if (this.HasTextElement)
                r = this.textElement.Rect;
            else
                r = this.RectInsideBorders;

            int midX = r.Left + r.Width / 2;
            int midY = r.Top + r.Height / 2;

            // Every ContentAlignment value has a case here, so imgRect always leaves with a new
            // location.
            switch (ImageAlign)
            {
                case ContentAlignment.BottomCenter:
                    imgRect.X = midX - imageWidth2;
                    imgRect.Y = r.Bottom - this.ImageElement.Rect.Height;
                    break;

                case ContentAlignment.BottomLeft:
                    imgRect.X = r.X;
                    imgRect.Y = r.Bottom - this.ImageElement.Rect.Height;
                    break;

                case ContentAlignment.BottomRight:
                    imgRect.X = r.Right - this.ImageElement.Rect.Width;
                    imgRect.Y = r.Bottom - this.ImageElement.Rect.Height;
                    break;

                case ContentAlignment.MiddleCenter:
                    imgRect.X = midX - imageWidth2;
                    imgRect.Y = midY - imageHeight2;
                    break;

                case ContentAlignment.MiddleLeft:
                    imgRect.X = r.X;
                    imgRect.Y = midY - imageHeight2;
                    break;

                case ContentAlignment.MiddleRight:
                    imgRect.X = r.Right - this.ImageElement.Rect.Width;
                    imgRect.Y = midY - imageHeight2;
                    break;

                case ContentAlignment.TopLeft:
                    imgRect.X = r.X;
                    imgRect.Y = r.Top;
                    break;

                case ContentAlignment.TopCenter:
                    imgRect.X = midX - imageWidth2;
                    imgRect.Y = r.Top;
                    break;

                case ContentAlignment.TopRight:
                    imgRect.X = r.Right - this.ImageElement.Rect.Width;
                    imgRect.Y = r.Top;
                    break;
            }
            return imgRect;
        }

        /// <summary>
        /// Returns the preferred size of the <see cref="OptionButtonUIElement"/> using the specified font.
        /// </summary>
        /// <param name="sizeFont">The font used to measure the text.</param>
        /// <param name="g">The graphics object reference to use.</param>
        /// <returns>The preferred size, or <see cref="Size.Empty"/> if the graphics object is null.</returns>
        public Size GetPreferredSize(Font sizeFont, Graphics g)
        {
            return this.GetPreferredSize( sizeFont, false, g );
        }

        /// <summary>
        /// Returns the preferred size of the <see cref="OptionButtonUIElement"/> using the specified font.
        /// </summary>
        /// <param name="sizeFont">The font used to measure the text.</param>        
        /// <param name="includeImageHeight">Used to indicate if image height should be taken into account.</param>
        /// <param name="g">The graphics object reference to use.</param>        
        /// <returns>The preferred size, or <see cref="Size.Empty"/> if the graphics object is null.</returns>
        public Size GetPreferredSize(Font sizeFont, bool includeImageHeight, Graphics g)
        {
            StringFormat format = null;

            Size measureString = Size.Empty;

            // Computed but not read below; an empty Text is still measured.
            bool validString = Text != null && Text.Length > 0;


            try
            {
                // Without a graphics object nothing can be measured; the finally block still runs
                // but there is no format yet to dispose.
                if (g == null)
                    return Size.Empty;

                format = new StringFormat(StringFormatFlags.NoWrap);

                // Vertical support for proper alignment of the options.
                if (Vertical)
                    format.FormatFlags |= StringFormatFlags.DirectionVertical;
                // Size.Ceiling rounds the measured floats up so the text is never clipped by a
                // pixel.
                measureString = Size.Ceiling(g.MeasureString(Text, sizeFont, new PointF(0.0f, 0.0f), format));
            }
            finally
            {
                if (format != null)
                    format.Dispose();
            }

            Size size = new Size(0, 0);

            // The image and check box heights only count when the caller asks for them; otherwise
            // the height is the text height alone.
            if (this.HasImage && includeImageHeight)
            {
                if (this.Image.Size.Height > measureString.Height)
                {
                    size.Height = this.Image.Size.Height;
                }
                else
                {
                    size.Height = measureString.Height;
                }
                
                if (this.CheckSize.Height > size.Height)
                {
                    size.Height = this.CheckSize.Height;
                }
            }
            else
            {
                size.Height = measureString.Height;
            }
            // For example an indentation of 0, text 60 wide and a check box 13 wide give 0 + 60 +
            // 13 + 4 = 77.
            size.Width = this.TextIndentation + (measureString.Width + (this.CheckSize.Width + 4));

            if (this.HasImage)
            {
                size.Width += this.Image.Width;
                
                if (includeImageHeight)
                {
                    // Repeats the image height check made earlier, so this can only leave the
                    // height unchanged.
                    if (this.Image.Height > size.Height)
                    {
                        size.Height = this.Image.Height;
                    }
                }
            }

            return size;
        }
    }
}
