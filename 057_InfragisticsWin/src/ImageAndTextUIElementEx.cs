using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Infragistics.Win
{
    /// <summary>
    /// <see cref="ImageAndTextUIElement"/> derived class which include extra functionality such as rotating text, adjusting image position, specifying Padding, etc.
    /// </summary>
	public class ImageAndTextUIElementEx : ImageAndTextUIElement, 
		IUIElementImageAndTextProvider, IUIElementProvider
	{
        #region Member Variables

        private System.Drawing.Image image;
        private System.Drawing.Text.HotkeyPrefix hotkey;
        private bool wraptext;
        private bool vertical;
        private bool multiline;
        private bool shadowimage;
        private bool reserveShadowSpace;
        private bool rotateText;
        private HAlign imageHAlign;
        private VAlign imageVAlign;
        private HAlign textHAlign;
        private VAlign textVAlign;
        private int angle;

        #endregion //Member Variables

        /// <summary>
        /// The element acts as its own image-and-text provider, so every value the base element
        /// resolves through IUIElementImageAndTextProvider or IUIElementProvider comes from this
        /// instance's properties.
        /// </summary>
        public ImageAndTextUIElementEx( UIElement parent ) : base(parent)
        {
            this.InitProvider(this);
        }

        /// <summary>
        /// Rotates the text 90 degrees.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property uses the default rotation functionality of GDI+ and thus should be used in lieu of the <see cref="Angle"/>
        /// property when the element has no other child elements beneath it.</para>
        /// </remarks>
        public bool RotateText
        {
            get
            {
                return this.rotateText;
            }
            set
            {
                // Every setter in this class returns early on an unchanged value, so assigning the
                // same setting again never triggers a repaint or a layout pass.
                if (this.rotateText == value)
                    return;

                this.rotateText = value;

                // there are no dependant child elements so we just need to invalidate the rect
                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies whether the text placement should be applied.
        /// </summary>
        public bool UseTextPlacement
        {
            get { return this.useTextPlacement; }
            set
            {
                if (this.useTextPlacement == value)
                    return;

                // Unlike Text or TextPadding, which only invalidate, this marks the child elements
                // dirty. The IsDrawing guard keeps a change made during a paint from requesting
                // more work in that paint.
                this.useTextPlacement = value;

                if (!this.IsDrawing)
                    this.DirtyChildElements();
            }
        }

        /// <summary>
        /// Specifies the padding around the text and image
        /// </summary>
        /// <remarks>
        /// <p class="body">These padding values are applied in addition to the <see cref="ImageAndTextUIElement.ImagePadding"/> and <see cref="ImageAndTextUIElement.TextPadding"/>.</p>
        /// </remarks>
        /// <seealso cref="UseTextPlacement"/>
        /// <seealso cref="UIElement.CalculatePreferredSize"/>
        public System.Drawing.Size Padding
        {
            get { return this.padding; }
            set
            {
                if (this.padding == value)
                    return;

                this.padding = value;

                // The child elements are dirtied even in the middle of a paint. Only the argument
                // changes: it is false while IsDrawing is true.
                this.DirtyChildElements(!this.IsDrawing);
            }
        }

        /// <summary>
        /// Specifies whether space is reserved to render the shadow image.
        /// </summary>
        public bool ReserveShadowSpace
        {
            get { return this.reserveShadowSpace; }
            set
            {
                if (this.reserveShadowSpace == value)
                    return;

                this.reserveShadowSpace = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies whether the image should include a shadow image.
        /// </summary>
        public bool ShadowImage
        {
            get { return this.shadowimage; }
            set
            {
                if (this.shadowimage == value)
                    return;

                // Unlike ReserveShadowSpace, which only invalidates, turning the shadow on or off
                // dirties the child elements.
                this.shadowimage = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Returns or sets the location of the text relative to the image 
        /// </summary>
        /// <seealso cref="ImageAndTextUIElement.ImageHAlign"/>
        /// <seealso cref="ImageAndTextUIElement.ImageVAlign"/>
        /// <seealso cref="ImageAndTextUIElement.TextHAlign"/>
        /// <seealso cref="ImageAndTextUIElement.TextVAlign"/>
        /// <seealso cref="ImageAndTextUIElement.MultiLine"/>
        public TextPlacement TextPlacement
        {
            get { return this.textplacement; }
            set
            {
                if (this.textplacement == value)
                    return;

                this.textplacement = value;

                this.DirtyChildElements(!this.IsDrawing);
            }
        }

        /// <summary>
        /// Indicates the explicit width and height to be used to scale the image
        /// </summary>
        public System.Drawing.Size ScaledImageSize
        {
            get { return this.scaledSize; }
            set
            {
                if (this.scaledSize == value)
                    return;

                this.scaledSize = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }


        /// <summary>
        /// Specifies the image to be drawn
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return this.image; }
            set
            {
                if (this.image == value)
                    return;

                // Changing the image dirties the child elements. ImagePadding, ScaleImage and
                // ScaledImageSize only invalidate.
                this.image = value;

                if (!this.IsDrawing)
                    this.DirtyChildElements();
            }
        }

        /// <summary>
        /// Specifies the padding (in pixels) around the image when it is drawn. This is not included in the image's width and height, and is measured from outside the shadow image.
        /// </summary>
        public System.Drawing.Size ImagePadding
        {
            get { return this.imagepadding; }
            set
            {
                if (this.imagepadding == value)
                    return;

                this.imagepadding = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies the value indicating if and when the image should be scaled to the size of this element.
        /// </summary>
        public ScaleImage ScaleImage
        {
            get { return this.scaleimage; }
            set
            {
                if (this.scaleimage == value)
                    return;

                this.scaleimage = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies the text to be drawn
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set
            {
                if (this.text == value)
                    return;

                this.text = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies the padding (in pixels) between the edge of the text element and the text to be drawn.
        /// </summary>
        public System.Drawing.Size TextPadding
        {
            get { return this.textpadding; }
            set
            {
                if (this.textpadding == value)
                    return;

                this.textpadding = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies how to interpret the ampersand character when drawing the text.
        /// </summary>
        public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
        {
            get { return this.hotkey; }
            set
            {
                if (this.hotkey == value)
                    return;

                this.hotkey = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// When set to true, specifies that the text may span multiple lines.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="ImageAndTextUIElement.RectInsideBorders"/> determines the rect in which the text and image are displayed. Any new line character in this text will result in a new line when drawing the text.</p>
        /// </remarks>
        public bool MultiLine
        {
            get { return this.multiline; }
            set
            {
                if (this.multiline == value)
                    return;

                this.multiline = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// When true, the text is drawn vertically
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="ImageAndTextUIElement.RectInsideBorders"/> determines the rect in which the text and image are displayed. Newline characters are not interpreted when drawing the text vertically.</p>
        /// </remarks>
        public bool Vertical
        {
            get { return this.vertical; }
            set
            {
                if (this.vertical == value)
                    return;

                this.vertical = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// When set to true, the text will wrap within the element's <see cref="ImageAndTextUIElement.RectInsideBorders"/>.
        /// </summary>
        public bool WrapText
        {
            get { return this.wraptext; }
            set
            {
                if (this.wraptext == value)
                    return;

                this.wraptext = value;

                if (!this.IsDrawing)
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Specifies the horizontal alignment of the image
        /// </summary>
        public HAlign ImageHAlign
        {
            get { return this.imageHAlign; }
            set
            {
                if (value == this.imageHAlign)
                    return;

                // Alignments reach the drawing through InitElementAppearance, so a change dirties
                // the child elements instead of only repainting.
                this.imageHAlign = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Specifies the vertical alignment of the image
        /// </summary>
        public VAlign ImageVAlign
        {
            get { return this.imageVAlign; }
            set
            {
                if (value == this.imageVAlign)
                    return;

                this.imageVAlign = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Specifies the horizontal alignment of the text.
        /// </summary>
        public HAlign TextHAlign
        {
            get { return this.textHAlign; }
            set
            {
                if (value == this.textHAlign)
                    return;

                this.textHAlign = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Specifies vertical alignment of the text.
        /// </summary>
        public VAlign TextVAlign
        {
            get { return this.textVAlign; }
            set
            {
                if (value == this.textVAlign)
                    return;

                this.textVAlign = value;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Rotation angle of the image and text.
        /// </summary>
        /// <remarks>
        /// <para class="body">Note that this property rotates the entire image and text by a degree. If you want to rotate the text 90 degrees, it is recommended that you use the <see cref="RotateText"/> property instead since it
        /// uses the rotation functionality of GDI+.</para>
        /// <seealso cref="RotateText"/>
        /// </remarks>
        public int Angle
        {
            get { return this.angle; }
            set
            {
                if (value == this.angle)
                    return;

                // Stored as the remainder modulo 360 in the range 0 to 359, so 450 becomes 90, 360
                // becomes 0 and -90 becomes 270.
                this.angle = ((value % 360) + 360) % 360;

                // if its always visible we can just invalidate 
                // the rect
                if (!this.IsDrawing)
                    this.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// True only for a non-zero Angle with neither RotateText nor Vertical set. The clip-rect
        /// and invalid-rect overrides switch to rotated geometry only in that case.
        /// </summary>
        private bool DrawUsingAngle
        {
            get
            {
                if (this.angle == 0)
                    return false;

                // we only support rotation when we are drawing normally
                // and not supported for vertical text
                if (this.RotateText || this.Vertical)
                    return false;

                return true;
            }
        }

        #region IUIElementProvider interface overrides

        // borders apply to all sides
        System.Windows.Forms.Border3DSide IUIElementProvider.GetBorderSides(UIElement element)
        {
            return System.Windows.Forms.Border3DSide.All;
        }

        // no borders for this element
        UIElementBorderStyle IUIElementProvider.GetBorderStyle(UIElement element)
        {
            return UIElementBorderStyle.None;
        }

        // this element does not display a cursor
        System.Windows.Forms.Cursor IUIElementProvider.GetCursor(UIElement element)
        {
            return null;
        }

        // we want to resolve our own alignments since we don't want
        // the actual child images and text to handle them
        void IUIElementProvider.InitElementAppearance(
            UIElement element,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // Each alignment is supplied only when the appearance has not already set it and the
            // caller asked for it. Removing the bit from requestedProps reports that property as
            // resolved, so alignments set explicitly on the appearance take precedence over these
            // properties.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0)
                {
                    appearance.ImageHAlign = this.ImageHAlign;
                    requestedProps &= ~AppearancePropFlags.ImageHAlign;
                }
            }
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0)
                {
                    appearance.ImageVAlign = this.ImageVAlign;
                    requestedProps &= ~AppearancePropFlags.ImageVAlign;
                }
            }
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
                {
                    appearance.TextHAlign = this.TextHAlign;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
                }
            }
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
                {
                    appearance.TextVAlign = this.TextVAlign;
                    requestedProps &= ~AppearancePropFlags.TextVAlign;
                }
            }
        }
        #endregion //IUIElementProvider interface overrides

        #region IUIElementImageAndTextProvider Members
        bool IUIElementImageAndTextProvider.ReserveShadowSpace(ImageAndTextUIElement element)
        {
            return this.reserveShadowSpace;
        }

        bool IUIElementImageAndTextProvider.ShadowImage(ImageAndTextUIElement element)
        {
            return this.ShadowImage;
        }

        System.Drawing.Size IUIElementImageAndTextProvider.GetScaledImageSize(ImageAndTextUIElement element)
        {
            return this.ScaledImageSize;
        }

        /// GetTextPlacement
        /// <summary>
        /// Returns the type of text placement which may define vertical 
        /// placement, horizontal placement or both
        /// </summary>
        TextPlacement IUIElementImageAndTextProvider.GetTextPlacement(ImageAndTextUIElement element)
        {
            return this.TextPlacement;
        }

        /// ScaleImage
        /// <summary>
        /// Returns if and when the image should be scaled
        /// </summary>
        ScaleImage IUIElementImageAndTextProvider.ScaleImage(ImageAndTextUIElement element)
        {
            return this.ScaleImage;
        }

        /// GetImage
        /// <summary>
        /// Returns the Image to draw for the specified element
        /// </summary>
        System.Drawing.Image IUIElementImageAndTextProvider.GetImage(ImageAndTextUIElement element)
        {
            return this.Image;
        }

        /// GetText
        /// <summary>
        /// Returns the text to draw for the specified element
        /// </summary>
        string IUIElementImageAndTextProvider.GetText(ImageAndTextUIElement element)
        {
            return this.Text;
        }

        /// IsMultiLine
        /// <summary>
        /// Returns true if the specified provider supports text to span multiple lines
        /// </summary>
        bool IUIElementImageAndTextProvider.IsMultiLine(ImageAndTextUIElement element)
        {
            return this.MultiLine;
        }

        System.Drawing.Size IUIElementImageAndTextProvider.GetTextPadding(ImageAndTextUIElement element)
        {
            return this.TextPadding;
        }

        System.Drawing.Size IUIElementImageAndTextProvider.GetImagePadding(ImageAndTextUIElement element)
        {
            return this.ImagePadding;
        }

        void IUIElementImageAndTextProvider.AdjustTextDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect)
        {
            // we are not adjusting the display rect
        }

        void IUIElementImageAndTextProvider.AdjustImageDisplayRect(ImageAndTextUIElement element, ref Rectangle displayRect)
        {
            // not adjusting the display rect
        }

        bool IUIElementImageAndTextProvider.IsVertical(ImageAndTextUIElement element)
        {
            return this.Vertical;
        }

        HotkeyPrefix IUIElementImageAndTextProvider.HotkeyPrefix(ImageAndTextUIElement element)
        {
            return this.HotkeyPrefix;
        }

        bool IUIElementImageAndTextProvider.WrapText(ImageAndTextUIElement element)
        {
            return this.WrapText;
        }

        Size IUIElementImageAndTextProvider.GetPadding(ImageAndTextUIElement element)
        {
            return this.Padding;
        }

        bool IUIElementImageAndTextProvider.UseTextPlacement(ImageAndTextUIElement element)
        {
            return this.useTextPlacement;
        }

        bool IUIElementImageAndTextProvider.RotateText(ImageAndTextUIElement element)
        {
            return this.rotateText;
        }

        #endregion

        #region UIElement overrides

        /// <summary>
        /// When overridden derived class specifies whether the control should clip its contents to its <see cref="UIElement.Rect"/>.
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                // we need to clip child elements so even if we are not supposed to clip children
                // we clip them so we can adjust the clipping rect when drawing
                return true;
            }
        }

        protected override Rectangle ClipRectChildren
        {
            get
            {
                // Without rotation, or with no parent to bound the result, the base clip rect
                // applies.
                if (this.DrawUsingAngle == false || this.Parent == null)
                    return base.ClipRectChildren;

                // calculate the rect about which to rotate
                Rectangle parentClipRect = this.Parent.RectInsideBorders;
                Rectangle parentRectInsideBorders = this.RectInsideBorders;

                // calculate the center
                int rotationX = parentRectInsideBorders.Left + parentRectInsideBorders.Width / 2;
                int rotationY = parentRectInsideBorders.Top + parentRectInsideBorders.Height / 2;
                Point rotationPoint = new Point(rotationX, rotationY);

                // create a matrix to do the rotation
                Matrix m = new Matrix();
                // The clip rect is the bounding box of all four rotated corners, because after an
                // arbitrary angle any corner can be the extreme on either axis. Example: a 100x40
                // rect at (0,0) has its center at (50,20). Rotating it 90 degrees maps the corners
                // into a box from (30,-30) to (70,70), which is 40x100, and that box is then
                // intersected with the parent.
                m.RotateAt(this.angle, rotationPoint);

                // get the points we need to map
                Point[] points = new Point[] 
				{	
					parentRectInsideBorders.Location, 
					new Point(parentRectInsideBorders.Right, parentRectInsideBorders.Bottom),
					new Point(parentRectInsideBorders.Left, parentRectInsideBorders.Bottom),
					new Point(parentRectInsideBorders.Right, parentRectInsideBorders.Top)
				};

                // transform the points
                m.TransformPoints(points);

                // get the boundaries of the transformed points
                int minX = Math.Min(Math.Min(Math.Min(points[0].X, points[1].X), points[2].X), points[3].X);
                int minY = Math.Min(Math.Min(Math.Min(points[0].Y, points[1].Y), points[2].Y), points[3].Y);
                int maxX = Math.Max(Math.Max(Math.Max(points[0].X, points[1].X), points[2].X), points[3].X);
                int maxY = Math.Max(Math.Max(Math.Max(points[0].Y, points[1].Y), points[2].Y), points[3].Y);

                // make sure the "Rotated" clip rect does not go outside its 
                // parent's clip rect since GDI+ clips based on that rect
                return Rectangle.Intersect(Rectangle.FromLTRB(minX, minY, maxX, maxY), parentClipRect);
            }
        }

        protected override Rectangle IntersectChildElementInvalidRect(UIElement element, Rectangle invalidRect)
        {
            if (!this.DrawUsingAngle)
                return base.IntersectChildElementInvalidRect(element, invalidRect);

            // otherwise, our element's rect is not what the child elements are clipped
            // to so when determining if we should dirty or clip the 
            // rect we need to do so based on our own rect
            return Rectangle.Intersect(invalidRect, this.RectInsideBorders);
        }
        #endregion //UIElement overrides

        #region Angle Support

        private GraphicsContainer graphicsContainer;

        /// <summary>
        /// These initial values are what the provider methods report until a setter changes them: a
        /// 16x16 scaled size, scaling only when needed, text to the right of the image, and text
        /// placement in use.
        /// </summary>
        private System.Drawing.Size scaledSize = new System.Drawing.Size(16, 16);
        private System.Drawing.Size imagepadding = System.Drawing.Size.Empty;
        private ScaleImage scaleimage = Infragistics.Win.ScaleImage.OnlyWhenNeeded;
        private string text = string.Empty;
        private System.Drawing.Size textpadding = System.Drawing.Size.Empty;
        private System.Drawing.Size padding = System.Drawing.Size.Empty;
        private TextPlacement textplacement = Infragistics.Win.TextPlacement.RightOfImage;
        private bool useTextPlacement = true;

        /// <summary>
        /// Called just before the element is drawn to rotate the graphics by the <see cref="Angle"/> about the center of the element.
        /// </summary>
        protected override void BeforeDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase)
        {
            // BeginContainer saves the graphics state so that AfterDrawChild can restore the
            // unrotated state with EndContainer. The two calls must pair on the same Graphics.
            this.graphicsContainer = drawParams.Graphics.BeginContainer();

            // The rotation turns about the center of Rect, the outer bounds. Example: a Rect of
            // (10,10,100,40) rotates about (60,30).
            Rectangle rotateRectangle = this.Rect;
            Point[] rotationPoint = { new Point(rotateRectangle.Left + rotateRectangle.Width / 2, rotateRectangle.Top + rotateRectangle.Height / 2) };

            // The Transform getter returns a copy, so the rotation takes effect only once the
            // matrix is assigned back, after which the copy is disposed. Prepend applies the
            // rotation in element coordinates, before any transform the Graphics already carries.
            Matrix m = drawParams.Graphics.Transform;
            m.RotateAt(this.angle, rotationPoint[0], MatrixOrder.Prepend);

            drawParams.Graphics.Transform = m;
            m.Dispose();
        }

        /// <summary>
        /// Called just after the element is drawn so any 'effects' applied in the <see cref="BeforeDrawChild"/> method can be undone.
        /// </summary>
        protected override void AfterDrawChild(ref UIElementDrawParams drawParams, DrawPhase phase)
        {
            // The field is cleared after use, so a second call, or a call without a matching
            // BeforeDrawChild, does nothing.
            if (this.graphicsContainer != null)
            {
                drawParams.Graphics.EndContainer(this.graphicsContainer);
                this.graphicsContainer = null;
            }
        }

        /// <summary>
        /// Indicates whether the element should receive notifications of the beginning and end of an element drawn. By default the element will
        /// not receive notifications. If specified then the <see cref="BeforeDrawChild"/> method will be invoked before this element is drawn 
        /// and the <see cref="AfterDrawChild"/> will be invoked immediately after this element is drawn. Setting the <see cref="UIElement.BorderStyle"/> to anything
        /// but None will also result in the element receiving notifications. Also, any elements appearing in the draw list after this element
        /// will be drawn after the AfterDrawChild method of this element has been invoked. This gives this element a chance to restore any state
        /// that was changed when it received the BeforeDrawChild method.
        /// </summary>
        protected override bool WantsDrawNotifications
        {
            get
            {
                // Only a non-zero Angle requests the before and after calls, so unrotated elements
                // skip the container and the transform work.
                return this.angle != 0;
            }
        }
        #endregion 
    }
}
