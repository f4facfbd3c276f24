using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Diagnostics;
using System.Resources;
using System.Drawing.Imaging;
using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// Contains information and settings used when drawing an element.
    /// </summary>
    public struct UIElementDrawParams
    {
        #region Private Members

		private ControlUIElementBase controlElement;
		private UIElement element;
		private DrawCache draw;
		private Rectangle invalidRect;
		private DrawPhase drawPhase;
		private bool textNeedsClipping;
		private bool usesThemes;
		private bool forceDrawAsFocused;

        #endregion // Private Members

        #region Public Members

        ///<summary>
        ///appearance data that is retrieved based upon the current <see cref="Win.UIElement"/> state and <see cref="Win.AppearanceData"/> 
        ///resolution rules.
        ///</summary>
        public AppearanceData AppearanceData;

        #endregion Public Members   
   
        #region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementDrawParams"/> struct.
		/// </summary>
		/// <param name="element">Ui element being drawn</param>
		/// <param name="drawCache">Cache of objects used for drawing.</param>
		/// <param name="invalidRect">Invalid area</param>
		/// <param name="appearanceData">Current appearance settings.</param>
		/// <param name="textNeedsClipping">Indicates whether the text may need to be clipped.</param>
		/// <param name="usesThemes">Indicates whether the environment may use themes</param>
		/// <param name="forceDrawAsFocused">Indicates whether the element should be drawn as focused.</param>
		/// <exception cref="ArgumentNullException"><i>element</i> and/or <i>drawCache</i> is null</exception>
		public UIElementDrawParams(UIElement element, DrawCache drawCache, Rectangle invalidRect, 
										ref AppearanceData appearanceData, bool textNeedsClipping, bool usesThemes, bool forceDrawAsFocused)
		{
            if ( null == element)
            {
                throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_16") );
            }

            if ( null == drawCache)
            {
                throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_17") );
            }

			this.controlElement = element.ControlElement;
			this.element = element;
			this.draw = drawCache;
			this.AppearanceData = appearanceData;
			// Each new parameter set starts at BeforeDrawElement, so DrawPhaseAlphaLevel uses the
			// opaque default until a phase is set.
			this.drawPhase = DrawPhase.BeforeDrawElement;
			this.textNeedsClipping = textNeedsClipping;
			this.usesThemes = usesThemes;
			this.forceDrawAsFocused = forceDrawAsFocused;

			// Clip invalid rect to element's rect
			this.invalidRect = Rectangle.Intersect( this.element.Rect, invalidRect );

			// Initialize draw areas for alpha blending modes
			draw.InitAreas( this.element.Rect, this.invalidRect );
		}
        #endregion // Constructor

        #region InitUIElement

        /// <summary>
        /// This replaces the element and invalid rect as given. It neither clips to the element's
        /// rect nor resets the draw phase.
        /// </summary>
        internal void InitUIElement( UIElement element, Rectangle invalidRect )
        {
            this.element = element;
            this.invalidRect = invalidRect;
        }

        /// <summary>
        /// The invalid rect and flags are kept. Only the element, appearance and phase are reset
        /// for drawing another element with the same params.
        /// </summary>
        internal void ReInitParams( UIElement element, ref AppearanceData appearanceData )
        {
			this.element = element;
			this.AppearanceData = appearanceData;
			this.drawPhase = DrawPhase.BeforeDrawElement;
        }

        #endregion // InitUIElement

        #region DrawPhase

		public DrawPhase DrawPhase
		{
			get { return this.drawPhase; }
		}

		internal void SetDrawPhase( DrawPhase phase )
		{
			this.drawPhase = phase;
		}

		#endregion // DrawPhase

        #region Font

        /// <summary>
        /// Returns font to use for drawing
        /// </summary>
        public Font Font
        {
			get
			{
				// The struct is passed by reference so the cache reads the current appearance and
				// element rather than a copy.
				return this.draw.GetFont( ref this );
            }
        }

        #endregion // Font

        #region NeedsClipping

		internal bool IsPrint
		{
			get { return this.draw.IsPrint; }
		}

		internal bool TextNeedsClipping
		{
			get { return this.textNeedsClipping; }
		}

        #endregion // NeedsClipping

		#region AlphaBlendingSupported

		public bool IsAlphaBlendingSupported
		{
			get { return this.draw.IsAlphaBlendingSupported; }
		}

		#endregion
	
		#region UsesThemes

		public bool UsesThemes
		{
			get { return this.usesThemes; }
		}

		#endregion

		#region ForceDrawAsFocused

		public bool ForceDrawAsFocused
		{
			get { return this.forceDrawAsFocused; }
		}

		#endregion

		#region NativeDC

		internal IntPtr NativeDC
		{
			get
			{
				// Passed by reference, like Font and Graphics, so the cache sees this struct's
				// current state.
				return this.draw.GetNativeDC( ref this );
			}
		}

		#endregion // NativeDC

        #region Graphics
        /// <summary>
        /// Returns graphics object
        /// </summary>
        public Graphics Graphics
        {
			get
			{
				Graphics g = this.draw.GetGraphics( ref this );
				return g;
            }
        }
	
		#endregion Graphics

		#region DrawPhaseAlphaLevel

		/// <summary>
		/// Gets the current alpha level for the current <see cref="DrawPhase"/> and <see cref="AppearanceData"/>
		/// </summary>
		public short DrawPhaseAlphaLevel
		{
			get
			{
				// The alpha comes from the per-phase Alpha setting of the current draw phase.
				// Phases not listed keep Opaque and so give 255.
				short alpha;
				Alpha alphaType = Alpha.Opaque;

				// see if the alpha is described by an enumeration
				switch ( this.drawPhase )
				{
					case DrawPhase.BeforeDrawBackColor:
					case DrawPhase.AfterDrawBackColor:
						alphaType = this.AppearanceData.BackColorAlpha;
						break;

					case DrawPhase.BeforeDrawImageBackground:
					case DrawPhase.AfterDrawImageBackground:
						alphaType = this.AppearanceData.ImageBackgroundAlpha;
						break;

					case DrawPhase.BeforeDrawBorders:
					case DrawPhase.AfterDrawBorders:
						alphaType = this.AppearanceData.BorderAlpha;
						break;

					case DrawPhase.BeforeDrawForeground:
					case DrawPhase.AfterDrawForeground:
						alphaType = this.AppearanceData.ForegroundAlpha;
						break;

					case DrawPhase.BeforeDrawImage:
					case DrawPhase.AfterDrawImage:
						alphaType = this.AppearanceData.ImageAlpha;
						break;

					case DrawPhase.BeforeDrawTheme:
					case DrawPhase.AfterDrawTheme:
						alphaType = this.AppearanceData.ThemedElementAlpha;
						break;

				}

				switch ( alphaType )
				{
					// Opaque should result in full alpha
					case Alpha.Opaque:
					{
						alpha = 255;
						break;
					}

					// Transparent should result in 0 alpha
					case Alpha.Transparent: 
					{
						alpha = 0;
						break;
					}
					// Any other Alpha value falls back to the numeric AlphaLevel. A level of 0 or
					// less counts as unset and gives 255, so only Alpha.Transparent yields 0.
					default: 
					{	
						// See if the alpha is described by a number 0-255 
						if ( this.AppearanceData.AlphaLevel > 0 )
							alpha = this.AppearanceData.AlphaLevel;
						else
							alpha = 255;

						break;
					}

				}

				return alpha;
			}
		}
		#endregion // DrawPhaseAlphaLevel

		#region BackBrush

		public Brush BackBrush
		{
			get
			{
				// The back color depends on the element's enabled state and is blended with the
				// phase alpha before the brush is fetched from the draw cache.
				Color color = this.AppearanceData.GetBackColor( element.Enabled );
				color = GetAlphaBlendColor( color );
				return this.draw.GetBackBrush( color );
			}
		}

		#endregion
		#region GetPen
		public Pen GetPen ( DrawCache.PenType penType, Color color )
		{
			return this.draw.GetPen( penType, GetAlphaBlendColor( color ) );
		}
		#endregion
		#region TextBrush
		public Brush TextBrush
		{
			get
			{
				// The text color follows the enabled state and the current phase alpha, so
				// TextBrush must be read after the draw phase is set.
				Color color = this.AppearanceData.GetForeColor( element.Enabled );
				color = GetAlphaBlendColor( color );
				return draw.GetTextBrush( color );
			}
		}

		#endregion

            #region DrawButtonBorders
        public void DrawButtonBorders( UIElementButtonStyle buttonStyle, 
            UIElementButtonState buttonState )
        {
            DrawButtonBorders( buttonStyle, buttonState, element.BorderSides, element.Rect, InvalidRect);
        }

		public void DrawButtonBorders( UIElementButtonStyle buttonStyle, 
									   UIElementButtonState buttonState,
									   Border3DSide sides )
		{
			DrawButtonBorders( buttonStyle, buttonState, sides, element.Rect, InvalidRect);
		}

		public void DrawButtonBorders( UIElementButtonStyle buttonStyle, 
										Infragistics.Win.UIElementButtonState buttonState,
										Border3DSide sides,
										Rectangle rect,
										Rectangle clipRect) 
		{
			Color backColor3DBase = this.AppearanceData.BorderColor3DBase;
			// The 3D base color falls back to the element's back color. If that is empty or
			// transparent it falls back to SystemColors.Control, so 3D shading always has a solid
			// base.
			if ( backColor3DBase == Color.Empty )  
			{
				backColor3DBase = this.AppearanceData.GetBackColor( this.Element.Enabled  );
				if ( backColor3DBase.IsEmpty || backColor3DBase == Color.Transparent )
					backColor3DBase = SystemColors.Control;
			}
            Color borderColor = this.AppearanceData.BorderColor;
            // With no border color set, the button border uses SystemColors.WindowFrame.
            if ( borderColor == Color.Empty )
                borderColor = SystemColors.WindowFrame;

			borderColor = GetAlphaBlendColor( borderColor );
			backColor3DBase = GetAlphaBlendColor( backColor3DBase );

			draw.DrawButtonBorders(this.Graphics, buttonStyle, buttonState, sides,
                backColor3DBase, borderColor, rect, clipRect,
                this.ControlElement.UltraControl.IsFlatMode);
                
		}

		#endregion // DrawButtonBorders

			#region DrawThemedBorders

		public void DrawThemedBorder()
		{
			if ( !XPThemes.IsThemeActive || !XPThemes.IsAppThemed || 
				!XPThemes.IsThemeActive
				|| !XPThemes.AppControlsThemeThemed)
			{
				DrawBorders();
                return;
			}

			// check for homestead theme
			//
			Color pencolor ;
			// The theme name chooses one of two fixed border colors. Other themes use the second
			// color.
			if (XPThemes.CurrentThemeName=="HomeStead")
				pencolor = Color.FromArgb(164,185,127);
			else
				pencolor = Color.FromArgb(127,157,185);

			Pen pen =	new Pen(pencolor, 1);
			// DrawRectangle covers width+1 by height+1 pixels, so one is taken off each dimension
			// to stay inside the element.
			Rectangle rect = new Rectangle(element.Rect.Location, new Size(element.Rect.Width-1, element.Rect.Height-1));
			this.Graphics.DrawRectangle(pen, rect);
			pen.Dispose();
		}
		#endregion // DrawThemedBorders

        #region DrawBorders

        public void DrawBorders()
        {
            DrawBorders( element.BorderStyle, element.BorderSides, element.Rect );
        }

		public void DrawBorders( UIElementBorderStyle style, Border3DSide sides)
		{
			DrawBorders( style, sides, element.Rect);
		}

        public void DrawBorders( UIElementBorderStyle style, Border3DSide sides, Rectangle rect)
        {
            // No sides, None or Default draw nothing. The same check is repeated in the overload
            // below, which can be called directly.
            if (sides == 0 || style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
                return;

            Color borderColor = this.AppearanceData.BorderColor;

            bool enabled = this.Element.Enabled;

            // With no border color set, plain borders use the element's fore color.
            if ( borderColor == Color.Empty )
            {
                borderColor = this.AppearanceData.GetForeColor( enabled );
            }

			DrawBorders (style, sides, borderColor, rect, InvalidRect);
		}

		public void DrawBorders( UIElementBorderStyle style, Border3DSide sides, Color borderColor,						Rectangle rect, Rectangle clipRect)
		{
            if (sides == 0 || style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
                return;

			// get the base color for the 3d border
			//
			Color backColor3DBase = this.AppearanceData.BorderColor3DBase;
			if ( backColor3DBase == Color.Empty )  
			{
				backColor3DBase = this.AppearanceData.GetBackColor( this.Element.Enabled );
				if ( backColor3DBase.IsEmpty || backColor3DBase == Color.Transparent )
					backColor3DBase = SystemColors.Control;
			}

			borderColor = GetAlphaBlendColor( borderColor );
			backColor3DBase = GetAlphaBlendColor( backColor3DBase );
			
			draw.DrawBorders( this.Graphics, style, sides, borderColor, backColor3DBase, 
								rect, clipRect, 
								this.ControlElement.UltraControl.IsFlatMode);
		}

        #endregion // DrawBorders

            #region DrawBackColor


        public void DrawBackColor( Rectangle rect )
        {
			this.draw.DrawBackColor( 
									this.controlElement != null ? this.controlElement.Control : null,
									this.Graphics, ref this.AppearanceData, 
									this.element.Rect, rect, 
									this.element.Enabled,
									this.AlphaBlendMode );
        }

#region Nested Enums
		/// <summary>
		/// Enumeration of ControlPaint methods to draw glyphs
		/// </summary>
		private enum ControlPaintGlyph
		{
			CheckBox,
			MixedCheckBox,
			RadioButton,
		}
#endregion // Nested Enums
            #endregion // DrawBackColor

		#region ControlElement

		public ControlUIElementBase ControlElement
		{
			get { return this.controlElement; }
		}

		#endregion // ControlElement
            
		#region Element

		public UIElement Element
		{
			get { return this.element; }
		}

		#endregion 

            #region InvalidRect

        /// <summary>
        /// Returns invalid rect
        /// </summary>
        public Rectangle InvalidRect
        {
            get { return this.invalidRect; }
        }

		#endregion //Invalid Rect

            #region DrawArrowIndicator

        public void DrawArrowIndicator(
                    ScrollButton direction,
                    Rectangle rect,
                    UIElementButtonState buttonState )
        {
            this.DrawArrowIndicator( direction, rect, rect.Size, buttonState, true );
        }

		/// <summary>
		/// Draws arrow indicator within a specified rect, using the rect's size as the maximum size
		/// </summary>
		/// <param name="direction">Enumeration indicating the arrow indicator direction</param>
		/// <param name="rect">Rectangle where the indicator is placed</param>
		/// <param name="offsetSize">Width and height offsets of the arrow within the rect</param>
		/// <param name="baseOnSystemSize">If true, the maximum size is limited by the system scrollbar dimensions</param>
		/// <param name="isMinMax">True to draw the arrow with a line at the end perpendicular to the main direction line</param>
		public void DrawArrowIndicator(
			ScrollButton direction, 
			Rectangle rect,           
			Size offsetSize,
			bool baseOnSystemSize,
			bool isMinMax)
		{
			this.DrawArrowIndicator( direction, rect, rect.Size, offsetSize, baseOnSystemSize, isMinMax );
		}
		
		public void DrawArrowIndicator(
			ScrollButton direction, 
			Rectangle rect,           
			Size maxSize,
			UIElementButtonState buttonState,
			bool baseOnSystemScrollBarSize )
		{
			Size offsetSize = DrawCache.GetButtonImageOffset ( 
				buttonState,
				DrawUtility.AdjustedButtonStyle( UIElementButtonStyle.Button, element ),
				UIElementButtonType.PushButton );

			this.DrawArrowIndicator ( direction, rect, maxSize, offsetSize, baseOnSystemScrollBarSize, false );
		}

        public void DrawArrowIndicator(
            ScrollButton direction,
            Rectangle rect,
            Size maxSize,
            UIElementButtonState buttonState,
            UIElementButtonStyle buttonStyle,
            UIElementButtonType buttonType,
            bool baseOnSystemScrollBarSize,
            bool isMinMax )
        {
            Size offsetSize = DrawCache.GetButtonImageOffset(
                buttonState,
                DrawUtility.AdjustedButtonStyle(buttonStyle, element),
                buttonType);

            this.DrawArrowIndicator(direction, rect, maxSize, offsetSize, baseOnSystemScrollBarSize, isMinMax);
        }

        public void DrawArrowIndicator( 
			ScrollButton direction, 
			Rectangle rect,           
			Size maxSize,
			UIElementButtonState buttonState,
			UIElementButtonStyle buttonStyle,
			UIElementButtonType buttonType,
			bool baseOnSystemScrollBarSize,
			bool isMinMax,
			bool outlineOnly )
		{
			Size offsetSize = DrawCache.GetButtonImageOffset (
				buttonState,
				DrawUtility.AdjustedButtonStyle( buttonStyle, this.element ),
				buttonType );

			this.DrawArrowIndicator ( direction, rect, maxSize, offsetSize, baseOnSystemScrollBarSize, isMinMax, outlineOnly );
		}     
      
		/// <summary>
		/// Draws arrow indicator with padding (offset) and a scrolling shadow
		/// </summary>
		/// <param name="direction">The ScrollButton enum indicating which arrow direction to use</param>
		/// <param name="rect">the rectangle at which to draw the arrow indicator</param>
		/// <param name="maxSize">the max size the arrow can have (for logarithmic</param>
		/// <param name="offsetSize">the padding or offset between the rect and the actual arrow</param>
		/// <param name="baseOnSystemScrollBarSize">if true, the maxSize is the systemsize or the max size given (for vertical and horiz)</param>
		/// <param name="isMinMax">The arrow style if min max, (the old style) - else the old style with the perpendicular line at the end</param>
		public void DrawArrowIndicator(
			ScrollButton direction, 
			Rectangle rect,           
			Size maxSize,                                      
			Size offsetSize,                                      
			bool baseOnSystemScrollBarSize,
			bool isMinMax )
		{
            this.DrawArrowIndicator(direction, rect, maxSize, offsetSize, baseOnSystemScrollBarSize, isMinMax, false);
        }

        /// <summary> 
		/// Draws arrow indicator with padding (offset) and a scrolling shadow
		/// </summary>
		/// <param name="direction">The ScrollButton enum indicating which arrow direction to use</param>
		/// <param name="rect">the rectangle at which to draw the arrow indicator</param>
		/// <param name="maxSize">the max size the arrow can have (for logarithmic</param>
		/// <param name="offsetSize">the padding or offset between the rect and the actual arrow</param>
		/// <param name="baseOnSystemScrollBarSize">if true, the maxSize is the systemsize or the max size given (for vertical and horiz)</param>
		/// <param name="isMinMax">The arrow style if min max, (the old style) - else the old style with the perpendicular line at the end</param>
        /// <param name="outlineOnly">If true, only the outline of the arrow is drawn.</param>
        public void DrawArrowIndicator( 
			ScrollButton direction, 
			Rectangle rect,           
			Size maxSize,                                      
			Size offsetSize,                                      
			bool baseOnSystemScrollBarSize,
			bool isMinMax,
            bool outlineOnly )
		{
			Color foreColor = this.AppearanceData.GetForeColor( element.Enabled );
            // For outline-only arrows the fill is transparent, so only the fore color outline is
            // visible.
            Color backColor = !outlineOnly ? foreColor : Color.Transparent;
			
			foreColor = GetAlphaBlendColor( foreColor );
            backColor = GetAlphaBlendColor( backColor );

			if ( baseOnSystemScrollBarSize )
			{
				// The arrow is never larger than the system scroll bar arrow area when based on
				// the system size.
				maxSize.Width = Math.Min( maxSize.Width, SystemInformation.VerticalScrollBarWidth );
				maxSize.Height = Math.Min( maxSize.Height, SystemInformation.HorizontalScrollBarHeight );
			}

            this.draw.DrawArrowIndicator(
                                          this.Graphics, rect, 
                                          maxSize,      
                                          direction, 
                                          offsetSize, 
                                          foreColor,
                                          backColor,
                                          isMinMax );
		}


		// This method is used to draw arrow indicator for both the min/max buttons, and the vertical/horizontal
		// scroll buttons with the new style. It's important to note that the new style only affects the arrow
		// indicator that is drawn within the button.
		//
		internal void DrawXPStyleArrowIndicator(
			ScrollButton direction, 
			UIElementButtonState buttonState,
			Rectangle rect )
		{
			Color foreColor = this.AppearanceData.GetForeColor( this.element.Enabled );
			foreColor = GetAlphaBlendColor( foreColor );

			Size indicatorOffset = new Size( 0, 0 );

			// Move the arrow inside the rect
			if ( buttonState == UIElementButtonState.MouseDownAndOver )
				indicatorOffset = new Size( 1, 1 );

			draw.DrawXPStyleArrowIndicator( this.Graphics, rect, direction, indicatorOffset, foreColor );
		}

            #endregion // DrawArrowIndicator

            #region DrawImage

        
        /// <summary>
        /// Draws the image using the specified rectangle, image, and scaled setting. 
        /// </summary>
        /// <param name="image">Image to display</param>
        /// <param name="rect">Rectangle in which to place image</param>
        /// <param name="scaled">Indicates whether or not to use simple size-to-fit algorithm.</param>
        /// <param name="imgAttributes">Specifies custom rendering data</param>
        public void DrawImage(
            Image image,
            Rectangle rect,
            bool scaled,
            System.Drawing.Imaging.ImageAttributes imgAttributes)
        {
            // Drawing is skipped only when there is neither a given image nor an appearance image.
            // Either one is enough to proceed.
            if ((null == image) && (null == this.AppearanceData.Image))
                return;

			DrawUtility.DrawImage( this.Graphics, image, ref this.AppearanceData, this.draw.AlphaBlendMode, scaled, rect, this.InvalidRect, imgAttributes );
        }

        /// <summary>
        /// Draws an image using the destination and source rectangles, image, and image attributes specified.
        /// </summary>
        /// <param name="image">Image to display</param>
        /// <param name="destRect">Destination rectangle </param>
        /// <param name="srcRect">Source rectangle, area of image to render</param>
        /// <param name="imgAttributes">Specifies custom rendering data</param>
        public void DrawImage(
            Image image,
            Rectangle destRect,
            Rectangle srcRect,
            System.Drawing.Imaging.ImageAttributes imgAttributes)
        {
            // The image alpha depends on the blend mode, the ImageAlpha setting and the current
            // phase level.
            short alpha = DrawUtility.GetAlphaLevel( this.AlphaBlendMode, this.AppearanceData.ImageAlpha, this.DrawPhaseAlphaLevel );
            DrawUtility.DrawImage( this.Graphics, image, alpha, destRect, srcRect, this.InvalidRect, imgAttributes, false );
        }

        public void DrawImageBackground()
        {
            if ( null == this.AppearanceData.ImageBackground )
                return;

            // cast the null because it was found to be ambiguous otherwise
            DrawUtility.DrawImageBackground(
                                 this.Graphics, 
                                 ref this.AppearanceData, 
                                 this.AlphaBlendMode,
                                 this.InvalidRect,
                                 this.Element,
                                 (ImageAttributes)null);  
        }
        #endregion // DrawImage
        
			#region AlphaBlend

		public Color GetAlphaBlendColor( Color color )
		{
			// Colors pass through unchanged when blending is unsupported or the mode is Standard.
			// Only other modes bake the phase alpha into the color.
			if ( this.IsAlphaBlendingSupported == false )
                return color;

            if ( this.draw.AlphaBlendMode == AlphaBlendMode.Standard )
				return color;
			
			// DrawPhaseAlphaLevel only produces 0 to 255 or a positive AlphaLevel, and the cast
			// keeps the low byte.
			return DrawUtility.GetAlphaBlendColor( color, (byte)this.DrawPhaseAlphaLevel );
		}

		public AlphaBlendMode AlphaBlendMode
		{
			get { return this.draw.AlphaBlendMode; }
		}

			#endregion // AlphaBlend  

		#region DrawFocusRectangle

		/// <summary>
		/// Draws a focus rectangle inside the borders of the element.
		/// </summary>
		public void DrawFocusRectangle()
		{
			DrawFocusRectangle( this.Element.RectInsideBorders );
		}

		/// <summary>
		/// Draws a focus rectangle using the element's fore and back colors.
		/// </summary>
		/// <param name="rect">The rectangle to draw the focus rectangle in</param>
		public void DrawFocusRectangle( Rectangle rect )
		{
			DrawFocusRectangle( rect, 
				this.AppearanceData.GetForeColor( this.Element.Enabled ), 
				this.AppearanceData.GetBackColor( this.Element.Enabled ) );
		}

		/// <summary>
		/// Draws a focus rectangle using the specified colors.
		/// </summary>
		/// <param name="rect">The rectangle to draw the focus rectangle in</param>
		/// <param name="foreColor">The foreground color</param>
		/// <param name="backColor">The background color</param>
		public void DrawFocusRectangle( Rectangle rect, Color foreColor, Color backColor )
		{
			// A zero width or height draws no focus rectangle.
			if ( rect.Width == 0 || rect.Height == 0 )
				return;

			foreColor = GetAlphaBlendColor( foreColor );
			backColor = GetAlphaBlendColor( backColor );

			ControlPaint.DrawFocusRectangle( this.Graphics, rect, foreColor, backColor );
		}

		#endregion // DrawFocusRectangle

		/// <summary>
		/// Creates a new solid brush
		/// </summary>
		/// <param name="color">Represents the color of the brush </param>
		/// <returns>A new <see cref="SolidBrush"/> object </returns>
		public SolidBrush CreateSolidBrush( Color color )
		{
			Color argbColor = GetAlphaBlendColor( color );
			return new SolidBrush( argbColor );
		}

		/// <summary>
		/// Creates a custom solid fill.
		/// </summary>
		/// <param name="hatchStyle">A custom fill style to be drawn</param>
		/// <param name="foreColor">The color of the foreground of the solid fill</param>
		/// <param name="backColor">The color of the background of the solid fill</param>
		/// <returns>A new <see cref="HatchBrush"/> object </returns>
		public HatchBrush CreateHatchBrush( HatchStyle hatchStyle, Color foreColor, Color backColor )
		{
			Color color1 = GetAlphaBlendColor( backColor );
			Color color2 = GetAlphaBlendColor( foreColor );

			// HatchBrush takes the fore color before the back color, so the two blended colors are
			// passed in that order.
			return new HatchBrush( hatchStyle, color2, color1 );
		}

        /// <summary>
        /// Draw a checkbox.
        /// </summary>
        public void DrawCheckBox(
            Rectangle rect,
            ButtonState buttonState)
        {
            this.DrawControlPaintGlyph(ControlPaintGlyph.CheckBox, rect, buttonState);
        }

        /// <summary>
        /// Draw a checkbox for a mixed state. (e.g. selected state of multi-checkboxes) 
        /// </summary>
        public void DrawMixedCheckBox(
            Rectangle rect,
            ButtonState buttonState)
        {
            this.DrawControlPaintGlyph(ControlPaintGlyph.MixedCheckBox, rect, buttonState);
        }

        /// <summary>
        /// Draw a radio button.
        /// </summary>
        public void DrawRadioButton(
            Rectangle rect,
            ButtonState buttonState)
        {
            this.DrawControlPaintGlyph(ControlPaintGlyph.RadioButton, rect, buttonState);
        }

        private void DrawControlPaintGlyph(
            ControlPaintGlyph glyph,
            Rectangle rect,
            ButtonState buttonState)
        {
            // At alpha 0 or less the glyph is skipped entirely.
            short alpha = this.DrawPhaseAlphaLevel;
            if (alpha <= 0)
                return;

            // Since ControlPaint draws the glyphs without alpha blending, we need to do
            // things a little differently if we are using something other than Opaque or Transparent.
            if (this.AlphaBlendMode == AlphaBlendMode.Optimized && alpha < 255)
            {
                Bitmap bitmap = null;
                Graphics tempGraphics = null;

                try
                {
                    // Calculate a rectangle at 0,0 with the same size as the original rectangle.
                    Rectangle relativeRect = new Rectangle(Point.Empty, rect.Size);

                    // Create a bitmap that we will draw the checkbox/radiobutton on, and then use
                    // DrawImage to draw it with alpha blending.
                    bitmap = new Bitmap(rect.Width, rect.Height);
                    tempGraphics = Graphics.FromImage(bitmap);

                    // Clear the bitmap and use magenta as the transparent color because we are
                    // likely to draw on a mostly white bitmap.
                    tempGraphics.Clear(Color.Magenta);
                    switch (glyph)
                    {
                        case ControlPaintGlyph.CheckBox:
                            ControlPaint.DrawCheckBox(tempGraphics, relativeRect, buttonState);
                            break;

                        case ControlPaintGlyph.MixedCheckBox:
                            ControlPaint.DrawMixedCheckBox(tempGraphics, relativeRect, buttonState);
                            break;

                        case ControlPaintGlyph.RadioButton:
                            ControlPaint.DrawRadioButton(tempGraphics, relativeRect, buttonState);
                            break;
                    }

                    // Make magenta transparent.
                    bitmap.MakeTransparent(Color.Magenta);

                    // Alpha blend the bitmap we created with our calculated alpha.
                    DrawUtility.DrawImage(this.Graphics, bitmap, alpha, rect, relativeRect, this.InvalidRect, null, false);
                }
                catch (Exception e)
                {
                    global::Act.Shared.Diagnostics.Trace.WriteLine(e, global::Act.Shared.Diagnostics.TraceCategory.Win, TraceLevel.Info);
                }
                finally
                {
                    // The temporary Graphics and bitmap are disposed in every path, including
                    // failure.
                    if (tempGraphics != null)
                        tempGraphics.Dispose();

                    if (bitmap != null)
                        bitmap.Dispose();
                }
            }
            else
            {
                // When the alpha level is either maximum or minimum, just call the ControlPaint methods.
                switch (glyph)
                {
                    case ControlPaintGlyph.CheckBox:
                        ControlPaint.DrawCheckBox(this.Graphics, rect, buttonState);
                        break;

                    case ControlPaintGlyph.MixedCheckBox:
                        ControlPaint.DrawMixedCheckBox(this.Graphics, rect, buttonState);
                        break;

                    case ControlPaintGlyph.RadioButton:
                        ControlPaint.DrawRadioButton(this.Graphics, rect, buttonState);
                        break;
                }
            }
        }

		#region DrawString

		/// <summary>
		/// Used to draw an arbitrary string to the graphics context.
		/// </summary>
		/// <param name="destRect">The Rectangle that specifies The location of the drawn string.</param>
		/// <param name="textToRender">String to be drawn.</param>
		/// <param name="multiline">indicates if string is single-line or multiline.</param>
		/// <param name="wrapText">indicates if string should be wraped.</param>
		public void DrawString(
			Rectangle destRect,
			string textToRender,
			bool multiline,
			bool wrapText) 
		{
			Size          textSize;
			Rectangle     textArea;
			int           charactersRendered;

			DrawStringHelper(destRect, textToRender, multiline, wrapText,
				null, //textElement
				out textSize, out textArea, out charactersRendered );
		}

		/// <summary>
		/// Method series to set the string alignment of the drawn string depending on the HAlign, VAlign
		/// and whether we are drawing a vertical or rotated UIElement.
		/// </summary>
		/// <param name="hAlign">Horizontal alignment of string.</param>
		/// <param name="vAlign">Vertical alignment of string.</param>
		/// <param name="vertical">Should the string be drawn vertical.</param>
		/// <param name="rotated">Should the string be drawn rotated.</param>
		/// <param name="alignment">The new horizontal alignment of the string.</param>
		/// <param name="lineAlignment">The new vertical alignment of the string.</param>
		private void GetStringFormatAlignment(HAlign hAlign, VAlign vAlign, bool vertical, bool rotated, out StringAlignment alignment, out StringAlignment lineAlignment )
		{
			// With vertical text the axes swap. hAlign sets LineAlignment and vAlign sets
			// Alignment. With rotated text, Near and Far swap. Example: hAlign Left with vertical
			// and not rotated gives LineAlignment Far.
			alignment = StringAlignment.Near;
			lineAlignment = StringAlignment.Near;

			if( hAlign == HAlign.Left || hAlign == HAlign.Default )
			{
				if( vertical == true)
				{
					if( rotated == true )
						lineAlignment = StringAlignment.Near;
					else
						lineAlignment = StringAlignment.Far;
				}
				else
				{
					if( rotated == false )
						alignment = StringAlignment.Near;
					else
						alignment = StringAlignment.Far;
				}
			}
			else if( hAlign == HAlign.Center )
			{
				if( vertical == true)
					lineAlignment = StringAlignment.Center;
				else
					alignment = StringAlignment.Center;
			}
			else if( hAlign == HAlign.Right )
			{
				if( vertical == true)
				{
					if( rotated == true )
						lineAlignment = StringAlignment.Far;
					else
						lineAlignment = StringAlignment.Near;
				}
				else
				{
					if( rotated == false )
						alignment = StringAlignment.Far;
					else
						alignment = StringAlignment.Near;
				}
			}

			// Default is treated like Top, just as HAlign.Default is treated like Left above.
			// Values matched by neither branch keep Near.
			if( vAlign == VAlign.Top || vAlign == VAlign.Default )
			{
				if( vertical == true)
				{
					if( rotated == true )
						alignment = StringAlignment.Far;
					else
						alignment = StringAlignment.Near;
				}
				else
				{
					if( rotated == false )
						lineAlignment = StringAlignment.Near;
					else
						lineAlignment = StringAlignment.Far;
				}
			}
			else if( vAlign == VAlign.Middle )
			{
				if( vertical == true)
					alignment = StringAlignment.Center;
				else
					lineAlignment = StringAlignment.Center;
			}
			else if( vAlign == VAlign.Bottom )
			{
				if( vertical == true)
				{
					if( rotated == false )
						alignment = StringAlignment.Far;
					else
						alignment = StringAlignment.Near;
				}
				else
				{
					if( rotated == false )
						lineAlignment = StringAlignment.Far;
					else
						lineAlignment = StringAlignment.Near;
				}
			}
			
		}
		/// <summary>
		/// Helper method that renders text.
		/// </summary>
		/// <param name="rectInsidePadding">Rectangle to draw within.</param>
		/// <param name="textToRender">The text to draw</param>
		/// <param name="multiline">indicates if string is single-line or multiline.</param>
		/// <param name="wrapText">indicates if string should be wraped.</param>
		/// <param name="textElement">The UIElement to draw</param>
		/// <remarks>this method is used for both full drawing of a string and for calculating string sizes since
		/// MeasureString doesn't quite fit our needs.
		/// </remarks>
		internal void DrawStringHelper(  Rectangle rectInsidePadding,
										string textToRender,
										bool multiline,
										bool wrapText,
										TextUIElementBase textElement,
										out Size textSize,
										out Rectangle textArea,
										out int charactersRendered )
		{
			// Out values start empty or zero, so callers still get defined results when the method
			// returns early for null or empty text, or a missing brush or font.
			textSize = Size.Empty;
			textArea = Rectangle.Empty;
			charactersRendered = 0;

			#region Truncate text

			if (!multiline && textToRender != null)
			{
				// Single-line text stops at the first line feed, and a preceding carriage return
				// is dropped too. Example: "ab\r\ncd" becomes "ab". Text starting with "\n"
				// becomes empty and nothing is drawn.
				int index = textToRender.IndexOf('\n');
				if (index >= 0)
				{
					//Truncate at \r\n (ignore \r, it shouldn't be included)
					if (index > 0 && textToRender[index - 1] == '\r')	index--;

					textToRender = textToRender.Substring(0, index);
				}
			}

			// If there's no text to draw, return.
			if (textToRender == null || textToRender.Length < 1)
				return;

			#endregion Truncate text

			#region Initialize local variables
			// Calculate clipping rectangle.
			Rectangle clippedRectangle = rectInsidePadding;
			// The element's clip rect is applied only when printing and clipping is requested. On
			// screen the padding rect is used as given.
			if (textElement != null && 
				IsPrint && this.TextNeedsClipping)
			{
				clippedRectangle.Intersect (textElement.ClipRect);
			}

			// Variables from textElement
			bool vertical = false;
			bool rotated = false;
			bool trackTextArea = false;
			bool trackCharactersRendered = false;
			HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;

			if (textElement != null)
			{
				vertical = textElement.Vertical;
				rotated = textElement.Rotated;
				trackTextArea = textElement.TrackTextArea;
				trackCharactersRendered = textElement.TrackCharactersRendered;
				hotkeyPrefix = textElement.HotkeyPrefix;
			}

			StringFormat stringFormat = null;

			// 0 means no flags, so text wraps unless wrapText is false.
			StringFormatFlags stringFormatFlags = 0;
			StringTrimming stringTrimming = StringTrimming.Character;

			// A cached StringFormat is shared through the draw cache, so it is used only when this
			// call puts no state of its own on the format. That rules out tab stops, tracking text
			// area or characters rendered, and printing. Each of those needs a private
			// StringFormat.
			bool cachingPossible =
				!trackTextArea &&
				!trackCharactersRendered &&
				!IsPrint &&
				(textElement == null || textElement.FirstTabOffset < 0.0);

			if (!wrapText)
				stringFormatFlags = StringFormatFlags.NoWrap;

			// Unlisted TextTrimming values keep the Character default set above.
			switch (this.AppearanceData.TextTrimming)
			{
				case TextTrimming.Character:
					stringTrimming = StringTrimming.Character;
					break;
				case TextTrimming.EllipsisCharacter:
					stringTrimming = StringTrimming.EllipsisCharacter;
					break;
				case TextTrimming.EllipsisPath:
					stringTrimming = StringTrimming.EllipsisPath;
					break;
				case TextTrimming.EllipsisWord:
					stringTrimming = StringTrimming.EllipsisWord;
					break;
				case TextTrimming.Word:
					stringTrimming = StringTrimming.Word;
					break;
				case TextTrimming.None:
					stringTrimming = StringTrimming.None;
					break;
			}

			// This private format belongs to this call and is disposed at the end of the method.
			// The cached format at the draw step belongs to the draw cache and is never disposed
			// here.
			if (!cachingPossible)
			{
				stringFormat = new StringFormat(stringFormatFlags);

				// A negative FirstTabOffset means no tab stops. Tab stops make the call use a
				// private format.
				if (textElement != null && textElement.FirstTabOffset >= 0.0)
					stringFormat.SetTabStops((float)textElement.FirstTabOffset, textElement.TabStops);

				stringFormat.Trimming = stringTrimming;
				stringFormat.HotkeyPrefix = hotkeyPrefix;
			}

			// ---
			// Quote from the MSDN:
			// You may notice that the system kerns the first and last character of a string into its
			//  bounding rectangle. To kern the character means to draw the character partially out of 
			// the bounding rectangle that encloses the string. The right side (top side when FormatFlags 
			// contains DirectionVertical) of the character may stick out but the value of the first digit
			//  of the return value will be the width (height when FormatFlags contains DirectionVertical)
			// that includes those kerned regions for adjustment-purposes. Other-wise for some special cases, 
			// although the return value contains a non-zero margin, a string located to the point right at 
			// the left corner of the bounding rectangle is not drawn right on the corner and there remains 
			// a space between the corner and the first character. Measure() method measures a string 
			// including the kerning/margin region implicitly.
			// ---

			if (textElement != null)
				textElement.InternalAdjustTextDisplayRect(ref clippedRectangle);

			#endregion Initialize local variables

			// If there is no brush or no font, nothing is drawn and the outputs stay empty.
			Brush brush = this.TextBrush;

			// Draw the text if there's a brush and a font with which to draw it.
			if (brush != null)
			{
				Font font = this.Font;

				if (font != null)
				{
					Size     size;
					Graphics g = this.Graphics;

					// When printing with clipping, the text is cut to the characters MeasureString
					// reports as fitting the clipped size. Only that prefix is drawn.
					if (this.IsPrint && this.TextNeedsClipping)
					{
						int numChars, numLines;
						Size clippedSize = new Size(clippedRectangle.Width, clippedRectangle.Height);
						size = g.MeasureString(
							textToRender, 
							font, 
							clippedSize, 
							stringFormat,
							out numChars, 
							out numLines).ToSize();

						textToRender = textToRender.Substring(0, numChars);
					}

					Rectangle rect = clippedRectangle;
					Matrix originalTransform = null;
					Matrix matrix = null;
					StringAlignment alignment, lineAlignment;

					// Calculate new text alignment.
					if (vertical || rotated)
					{
						// Graphics.Transform returns a copy, so this saves the caller's transform
						// for restoring after DrawString. The copy is then disposed.
						originalTransform = g.Transform;
						PointF center = new PointF(
								(0.5f * (float)clippedRectangle.Width) + (float)clippedRectangle.X,
								(0.5f * (float)clippedRectangle.Height) + (float)clippedRectangle.Y);

						matrix = g.Transform;

						// Vertical text rotates 90 degrees, vertical and rotated rotates 270, and
						// rotated alone rotates 180. Each turn is about the centre of the clipped
						// rectangle. Prepend makes the rotation apply before any transform the
						// caller already set.
						if (vertical)
						{
							if (rotated)
								matrix.RotateAt(270, center, MatrixOrder.Prepend);
							else
								matrix.RotateAt(90, center, MatrixOrder.Prepend);
						}
						else
						{
							matrix.RotateAt(180, center, MatrixOrder.Prepend);
						}

						g.Transform = matrix;

						if (vertical)
						{
							// The 90 or 270 degree turn swaps the axes, so the layout rect gets
							// the clipped height as its width and the clipped width as its height,
							// centred on the same point. Example: clipped (0,0,100,20) has centre
							// (50,10) and becomes rect (40,-40,20,100). Rotated about the centre,
							// that covers the original area.
							Point centerPoint = Point.Ceiling(center);
							rect.Width = clippedRectangle.Height;
							rect.Height = clippedRectangle.Width;
							rect.Y = centerPoint.Y - clippedRectangle.Width / 2;
							rect.X = centerPoint.X - clippedRectangle.Height / 2;
						}
					}

					// If tracking text area or characters are needed.
					if (trackCharactersRendered || trackTextArea)
					{
						int outputHeight, outputWidth;

						if (trackCharactersRendered)
						{
							if (stringFormat != null)
							{
								// Trimming is forced to Character only while counting characters,
								// so the count reflects whole characters that fit. The caller's
								// trimming is restored before drawing.
								StringTrimming originalTrimming = stringFormat.Trimming;
								stringFormat.Trimming = StringTrimming.Character;
								size = Size.Ceiling(
										g.MeasureString(
											textToRender, 
											font, 
											rect.Size, 
											stringFormat,
											out charactersRendered, 
											out outputHeight));
								stringFormat.Trimming = originalTrimming;
							}
							else
							{
								size = Size.Ceiling(
									g.MeasureString(
										textToRender, 
										font, 
										rect.Size, 
										stringFormat,
										out charactersRendered, 
										out outputHeight));
							}
						}
						else
						{
							size = Size.Ceiling(g.MeasureString(textToRender, font, rect.Width, stringFormat));
						}

						// Under rotation the measured axes are swapped. measuredTextWidth is
						// compared against the rect's height and measuredTextHeight against its
						// width.
						int measuredTextWidth = vertical ? size.Width : size.Height;
						int measuredTextHeight = vertical ? size.Height : size.Width;
						textSize = new Size(measuredTextHeight, measuredTextWidth);
						textArea = clippedRectangle;

						// The text area shrinks to the measured text only when the text is smaller
						// than the padding rect. It is then placed in the clipped rect by the
						// appearance's alignment. Otherwise it keeps the full clipped size.
						if (measuredTextWidth < rectInsidePadding.Height)
						{
							textArea.Height = measuredTextWidth;
							DrawUtility.AdjustVAlign(this.AppearanceData.TextVAlign, ref textArea, clippedRectangle);
						}
						if (measuredTextHeight < rectInsidePadding.Width)
						{
							textArea.Width = measuredTextHeight;
							DrawUtility.AdjustHAlign(this.AppearanceData.TextHAlign, ref textArea, clippedRectangle);
						}
					}

					// Determine location
					HAlign hAlign = this.AppearanceData.TextHAlign;
					VAlign vAlign = this.AppearanceData.TextVAlign;

					// Alignment is computed after measuring. It only affects where the string is
					// placed, not how much is measured.
					GetStringFormatAlignment(hAlign, vAlign, vertical, rotated, out alignment, out lineAlignment);

					// Draw string
					if (cachingPossible)
					{
						// When caching is possible no private format was created above, so this
						// dispose only guards against one left over. The cached format fetched
						// next must not be disposed.
						if (stringFormat != null)
							stringFormat.Dispose();
						
						stringFormat = null;
						stringFormat = this.draw.GetCachedStringFormat(stringFormatFlags,
											alignment, 
											lineAlignment,
											stringTrimming,
											hotkeyPrefix);
					}
					else
					{
						stringFormat.Alignment = alignment;
						stringFormat.LineAlignment = lineAlignment;
					}
					g.DrawString(textToRender, font, brush, rect, stringFormat);

					// The original transform is restored before anything else draws on the shared
					// Graphics.
					if (originalTransform != null)
					{
						g.Transform = originalTransform;
						originalTransform.Dispose();
					}
					if (matrix != null)
					{
						matrix.Dispose();
					}
				}
			}
			// The !cachingPossible guard keeps the shared cached format from being disposed. Only
			// the format created for this call is released.
			if (!cachingPossible && stringFormat != null)
				stringFormat.Dispose();
		} 

		#endregion // DrawString
    }
        
} 
