using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Abstract class which defines the behavior of a simple image user element.
    /// </summary>
    /// <seealso cref="ImageUIElement"/>
    public abstract class ImageUIElementBase : UIElement
	{
		#region Data Members

		private bool scaled;
		private bool centerImage;
		private ColorMap[] colorMaps;
		private bool shadowed;
		private bool reserveShadowSpace;
        #endregion Data Members

        #region Properties

        public abstract Image Image { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        protected ImageUIElementBase(UIElement parent) : base( parent )
        {
            // Shadowed, ReserveShadowSpace and ImageUIElement.Image all dereference Parent, so a
            // null parent is rejected here.
            if ( parent == null )
                throw new ArgumentNullException();

        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Method that may be overridden by derived types to allow for additional adjustments to the image display rectangle.
        /// <remarks>
        /// <para class="body">When this method is called, the specified <paramref name="displayRect"/> will correspond to the <see cref="UIElement.RectInsideBorders"/>. Derived types may update the specified rectangle to shade out the image being drawn.</para>
        /// </remarks>
        /// <seealso cref="DrawImage"/>
        /// </summary>
        /// <param name="displayRect">The rectangle in which the image will be drawn.</param>
        protected virtual void AdjustImageDisplayRect(ref Rectangle displayRect)
        {
        }

        /// <summary>
        /// Causes background color not to be drawn.
        /// </summary>
        /// <remarks>
        /// <para class="body">This method will cause the background color not to be drawn prior to the image being rendered.</para>
        /// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Causes background image not to be drawn.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        #endregion Methods

        #region Base Class Override

        /// <summary>
        /// Returns true so that the element clips its own drawing.
        /// </summary>
        protected override bool ClipSelf
        {
            get { return true; }
        }


        #endregion End Base Class Override

        #region Public Properties

        /// <summary>
        /// Determines whether the image is centered within the available element area.
        /// </summary>
        /// <remarks>
        /// <para class="body">This will be applied irrespective of any <see cref="Infragistics.Win.Appearance.ImageHAlign"/> and <see cref="Infragistics.Win.Appearance.ImageVAlign"/> settings.</para>
        /// </remarks>
        public virtual bool CenterImage
        {
            get { return this.centerImage; }
            set { this.centerImage = value; }
        }

        /// <summary>
        /// Determines whether the image will be scaled to fill the available area.
        /// </summary>
        /// <remarks>
        /// <para class="body">When set to true, the <see cref="UIElement.RectInsideBorders"/> determines the rectangular are in which the image is drawn while maintaining its aspect ratio.</para>
        /// </remarks>
        public bool Scaled
        {
            get { return this.scaled; }
            set { this.scaled = value; }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Draws the element's image.
        /// </summary>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            Image image = this.Image;

            // Quit immediately if the image is null.
            //
            if (image == null)
                return;

            Rectangle displayRect = this.RectInsideBorders;

            // When 'CenterImage' is true, we will offset the displayRect by
            // the x and y values which will set the upper left corner of our image to be
            // within the rect inside borders. We can then intersect with rect inside borders to
            // ensure that we don't run off the edge. If the image is smaller than the available
            // space this will center the image
            //
            Rectangle rect = this.ImageRect;

            // A missing or unreadable image gives an empty ImageRect, and nothing is drawn.
            if (rect.IsEmpty)
                return;

            // Centering applies only to unscaled images. Example: a 16x16 image in a 40x30 area at
            // (0,0) shifts the rect to (12,7) while it stays 40x30, and the intersect then trims
            // it to 28x23 inside the borders.
            if (this.CenterImage && !this.Scaled)
            {
                if (rect.Width < displayRect.Width)
                    displayRect.X += (displayRect.Width - rect.Width) / 2;

                if (rect.Height < displayRect.Height)
                    displayRect.Y += (displayRect.Height - rect.Height) / 2;

                displayRect.Intersect(this.RectInsideBorders);
            }

            // If the ReserveShadowSpace property is true, do not adjust the display rect. This ensures that the image
            // will never shrink when it becomes highlighted. The shadow should never be drawn outside of the given space.
            if (this.ReserveShadowSpace == false)
                this.AdjustImageDisplayRect(ref displayRect);

            // If we have reserved shadow space, the image should never grow when it becomes highlighted or selected.
            // Just shrink the image to reserve space for the shadow.
            else
                displayRect.Inflate(-1, -1);

            ImageAttributes imageAttributes = this.GetImageAttributes(ref drawParams);

            Image drawImage = null;

            // Use centralized methods to draw images shadowed or disabled.
            if (this.Shadowed)
            {
                // The shadowed copy is drawn one pixel larger on every side. With
                // ReserveShadowSpace set, the earlier Inflate(-1,-1) cancels this, so a 20x20 area
                // stays 20x20.
                drawImage = DrawUtility.CreateShadowImage(image, drawParams.AppearanceData.GetBackColor(this.Enabled), imageAttributes);

                displayRect.Inflate(1, 1);
            }
            else if (this.Enabled == false)
            {
                // A shadow takes precedence: a disabled copy is built only when no shadow is
                // drawn.
                drawImage = DrawUtility.CreateDisabledImage(image, drawParams.AppearanceData.GetBackColor(this.Enabled), imageAttributes);
            }

            // Pick the image that is actually drawn.
            Image passImage = drawImage != null ? drawImage : image;
            drawParams.DrawImage(passImage, displayRect, this.Scaled, imageAttributes);

            // Only the shadowed or disabled copy made here is disposed. The element's Image is
            // left to its owner.
            if (drawImage != null)
                drawImage.Dispose();
        }

        public Rectangle ImageRect
        {
            get
            {
                // Empty when there is no image or its size cannot be read. The rect always sits at
                // origin 0,0, so only its size matters to DrawImage.
                var img = Image;
                if (img == null) {
                    return Rectangle.Empty;
                }

                try {
                return new Rectangle(0, 0, img.Width, img.Height);
                    }
                catch {
                    return Rectangle.Empty;
                }
            }
            
        }

        /// <summary>
        /// Retrieves an ImageAttributes object to use when drawing the image.
        /// </summary>
        /// <remarks>
        /// <para class="body">Derived types may override this method to return a custom ImageAttributes object to be specified when drawing the image. This example returns a new ImageAttributes instance with any key colors cleared and an optional ColorMap array.</para>
        /// </remarks>
        /// <example>
        /// <code language="c#">
        /// protected virtual ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
        /// {
        ///    ImageAttributes ia = new ImageAttributes();
        ///    ia.ClearColorKey();
        ///    if (colorMaps != null)
        ///		ia.SetRemapTable(colorMaps);
        ///	   return ia;
        /// }
        /// </code>
        /// </example>
        protected internal virtual ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
        {
            // Each call returns a new ImageAttributes. ClearColorKey removes any color-key range,
            // so no colors are made transparent by key. ColorMaps, when set, remap colors.
            ImageAttributes ia = new ImageAttributes();
            ia.ClearColorKey();

            if (colorMaps != null)
                ia.SetRemapTable(this.colorMaps);

            return ia;
        }

        #endregion Protected Methods 
  
        #region Public Properties 

        /// <summary>
        /// Retrieves or sets an array of <see cref="ColorMap"/> objects used to remap colors in the image.
        /// </summary>
        public ColorMap[] ColorMaps
        {
            get { return this.colorMaps; }
            set 
            { 
                // There is no equality check, so assigning any array, even the same one,
                // invalidates when not drawing. Edits made inside an array take effect once it is
                // assigned again.
                this.colorMaps = value;

                if ( !this.IsDrawing )
                    this.Invalidate( );
            }
        }
        
        /// <summary>
        /// Determines whether the image is drawn with a shadow border.
        /// </summary>
        public bool Shadowed
        {
            get
            {
                return shadowed;
            }
            set
            {
                if ( shadowed == value )
                    return;

                shadowed = value;
	// Checks the parent's drawing state, not this element's own. The constructor guarantees that a
	// parent exists.
	if ( !this.Parent.IsDrawing )
		this.Invalidate();
            }
        }

        /// <summary>
        /// Determines whether space is reserved for the shadow when not drawn.
        /// </summary>
        public bool ReserveShadowSpace
        {
            get
            {
                return reserveShadowSpace;
            }
            set
            {
                if ( value == reserveShadowSpace )
                    return;

                reserveShadowSpace = value;

	if ( !this.Parent.IsDrawing )
                    this.Invalidate( );
            }
        }
        #endregion

        protected virtual bool CanRenderDisabled
        {
            get { return true; }
        }
    }

	/// <summary>
	/// Default image user element class.
	/// </summary>
	public class ImageUIElement : ImageUIElementBase
	{
        #region Data Members

        private Image image;

		private UIElementBorderStyle borderStyle;
		private Border3DSide borderSides;
        
        #endregion Data Members

        #region Constructor
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="parent">Parent element.</param>
        /// <param name="image">Image object to be displayed.</param>
        public ImageUIElement( UIElement parent, Image image ) : base ( parent )
        {
            InitImageElement( image );

        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Initializes one or more properties of this object.
        /// </summary>
        /// <param name="image">Image to be drawn.</param>
        protected void InitImageElement( Image image )
        {
            this.image = image;
            // A new element starts with no border style and with borders applied to all sides.
            borderStyle  = UIElementBorderStyle.None;
            borderSides  = Border3DSide.All;
        }

        #endregion Methods

        #region Public Properties 

        /// <summary>
        /// Image to be displayed.
        /// </summary>
        public override Image Image
        {
            get { return image; }
            set
            {
                // There is no equality check, so every assignment invalidates unless the parent is
                // drawing.
                this.image = value;

                if (!this.Parent.IsDrawing)
                    Invalidate();
            }
        }

		/// <summary>
		/// Determines the border drawing style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				// Values outside the UIElementBorderStyle enum, such as a cast integer, throw
				// ArgumentException.
				if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new ArgumentException( );

				borderStyle = value;
			}
		}

		/// <summary>
		/// Determines to which object sides the borders are applied.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return borderSides; }
			set
			{
				if ( borderSides == value )
					return;

				borderSides = value;
			}
		}
		#endregion Public Properties
    }
}
