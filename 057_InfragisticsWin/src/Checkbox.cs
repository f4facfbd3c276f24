using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// OptionButtonIndicatorUIElement UIElement. Draws the radio button indicator.
    /// </summary>
	public class OptionButtonIndicatorUIElement : UIElement
	{
		private IButtonDrawStateSource buttonDrawStateSource;


		/// <summary>
		/// Constructor.
		/// </summary>
		public OptionButtonIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource )
			: base( parent )
		{
			this.buttonDrawStateSource = buttonDrawStateSource;
		}

		#region DrawMethods

		/// <summary>
		/// Draw the background color for the element.
		/// </summary>
		/// <param name="drawParams">Parameters that may influence element drawing.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// This element draws no background color.
			return;
		}


		/// <summary>
		/// Draws the background for the image (when not using a theme).
		/// </summary>
		/// <param name="drawParams">Parameters that may influence element drawing.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// This element draws no image background.
			return;
		}


		/// <summary>
		/// Draw the borders for the element.
		/// </summary>
		/// <param name="drawParams">Parameters that may influence element drawing.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			// This element draws no borders.
			return;
		}


		/// <summary>
		/// Draws the foreground for the element.
		/// </summary>
		/// <param name="drawParams">Parameters that may influence element drawing.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// When printing with a page scale other than 1, the indicator is first rendered to a
			// bitmap at the element's pixel size. That bitmap is then stretched into Rect, so the
			// radio glyph scales with the page instead of being drawn at device size.
			if ( drawParams.IsPrint && ( 1 != drawParams.Graphics.PageScale ) )
			{
				int printWidth = this.Rect.Width;
				int printHeight = this.Rect.Height;

				// Create a new bitmap
				Bitmap bmp = new Bitmap( printWidth, printHeight );

				// Create a new graphics object from the bitmap to draw the radio button with
				Graphics graphicsForBitmap = Graphics.FromImage( bmp );
			
				// Fill the bitmap with the back color

				DrawUtility.DrawBackColor( null != drawParams.ControlElement ? drawParams.ControlElement.Control : null, graphicsForBitmap, ref drawParams.AppearanceData, new Rectangle( 0, 0, printWidth, printHeight ), new Rectangle( 0, 0, printWidth, printHeight ), this.Enabled );
				
				// The bitmap is painted with the back colour first so the stretched image does not
				// print transparent or black around the glyph.
				ControlPaint.DrawRadioButton( graphicsForBitmap, new Rectangle( 0, 0, printWidth, printHeight ), buttonDrawStateSource.ButtonDrawState );
				
				// Now draw the result on the supplied Graphics object
				drawParams.Graphics.DrawImage( bmp,
					this.Rect,
					0,0,printWidth,printHeight,
					GraphicsUnit.Pixel
					);

				// Both objects are disposed only after DrawImage has consumed the bitmap. If an
				// exception is thrown earlier, neither one is disposed.
				if ( graphicsForBitmap != null )
					graphicsForBitmap.Dispose();
				graphicsForBitmap = null;

				if ( bmp != null )
					bmp.Dispose();
				bmp = null;

				return;
			}			
			// In the normal path the indicator is drawn at its own rectangle with the draw state
			// that the owner supplies through IButtonDrawStateSource.
			drawParams.DrawRadioButton( this.rectValue, buttonDrawStateSource.ButtonDrawState );
		}

		
		/// <summary>
		/// Draws themed background.
		/// </summary>
		/// <param name="drawParams">Parameters that may influence element drawing.</param>
		/// <returns>True if theme is NOT available.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The return value is passed through unchanged. The base class reads true as meaning
			// no theme was drawn, so it falls back to the non-themed draw methods.
			return XPThemes.Button.DrawRadioButton( ref drawParams, this.Rect, 
					drawParams.InvalidRect,
					buttonDrawStateSource.ElementButtonState );
		}

		#endregion // DrawMethods
	}

    /// <summary>
    /// OptionButtonUIElement class. 
    /// </summary>
	public  class OptionButtonUIElement : ButtonWithTextUIElementBase, IButtonDrawStateSource
	{
        #region Member Variables
        private CheckState          checkState;
        
        /// <summary>
        /// The indicator is created once in the constructor and re-added on every layout.
        /// PositionChildElements treats null here as not yet initialized.
        /// </summary>
        private OptionButtonIndicatorUIElement checkIndicator;


		private ContentAlignment	checkAlign;
		private int					textIndentation;

        #endregion // Member Variables

		/// <summary>
		/// OptionButtonUIElement constructor.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public OptionButtonUIElement( UIElement  parent ) : base( parent )
		{
			this.checkAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.checkState = CheckState.Unchecked;

			// The owner passes itself as the draw-state source, so the indicator always reflects
			// this element's check, pressed and enabled state.
			this.checkIndicator = new OptionButtonIndicatorUIElement( this, this );            
		}

        #region ButtonState
        /// <summary>
        /// Returns or sets a value that determines how the element will be displayed.
        /// </summary>
        public override UIElementButtonState ButtonState
        {
            get
            {
                // A checked option reports StateButtonDown in addition to the base state, so it
                // renders as held down.
                UIElementButtonState buttonState = base.ButtonState;

                // Add the Selected State Bit if the element 
                // is selected.
                if ( this.CheckState == CheckState.Checked )
                    buttonState |= UIElementButtonState.StateButtonDown;					

                return buttonState;
            }
        }
		#endregion ButtonState
		
		#region IButtonDrawStateSource implementation
		
		CheckState IButtonDrawStateSource.CheckState 
		{
			get	{ return this.CheckState; }
		}

		UIElementButtonState IButtonDrawStateSource.ElementButtonState 
		{
			get	{ return this.ButtonState; }
		}

		ButtonState IButtonDrawStateSource.ButtonDrawState 
		{
			get 
			{	
				ButtonState drawState = System.Windows.Forms.ButtonState.Normal;

				// The element draws as Pushed only while the mouse is both down and over it. Both
				// bits must be set.
				if ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver ) 
				{
					drawState |= System.Windows.Forms.ButtonState.Pushed;
				} 
				else 
				{
					// Normal is zero, so OR-ing it in leaves drawState unchanged.
					drawState |= System.Windows.Forms.ButtonState.Normal;
				}
				
				// The indeterminate state is drawn the same as checked, because a radio glyph has
				// no separate indeterminate look.
				if ( CheckState.Checked == this.checkState || CheckState.Indeterminate == this.checkState )
					drawState |= System.Windows.Forms.ButtonState.Checked;

				if ( ! this.Enabled )
					drawState |= System.Windows.Forms.ButtonState.Inactive;

				return drawState;
			}
		}

		#endregion // IButtonDrawStateSource implementation

        #region PositionChildElements
        /// <summary>
        /// Re Positions any child elements if they exist.
        /// </summary>
        protected override void PositionChildElements()
        {
			// Do not call the base class implementation as that preserves 
			// the text element.
			// ------------------------------------------------------------------
			System.Collections.ArrayList oldChildElements = this.childElementsCollection;
			// Clearing the collection drops the text element that the base class would otherwise
			// keep. The children are then rebuilt in a fixed order: the indicator first, then the
			// text.
			this.childElementsCollection = null; // Don't preserve any child elements (i.e. don't preserve the text element).
			// ------------------------------------------------------------------
			

            // Check to see if we have been initialized yet
            if ( this.checkIndicator == null )
                return;

            // ChildElements is expected to supply a fresh collection after the field was set to
            // null above.
            this.ChildElements.Add( this.checkIndicator );

			this.checkIndicator.Rect = this.CheckRect;

			// ------------------------------------------------------------------
			if ( this.textElement == null )
				return;
			this.ChildElements.Add( this.textElement );
			this.textElement.Rect = this.TextRect;
			// ------------------------------------------------------------------
        }

        #endregion PositionChildElements
		
		#region CheckSize
		/// <summary>
		/// Returns the size of the check or the radio button.
		/// </summary>
		public virtual Size CheckSize
		{
			// The indicator is a fixed 13 by 13 pixels regardless of font or DPI. Subclasses can
			// override this.
			get { return new Size( 13, 13 ); }
		}
		#endregion // CheckSize

		#region TextIndentation
        /// <summary>
        /// Returns or sets the number of pixels to indent the text by.
        /// </summary>
        public virtual int TextIndentation
        {
            get { return this.textIndentation; }
            // The value is not validated. A negative indentation moves the text left and widens
            // it.
            set { textIndentation = value; }
        }
        #endregion // TextIndentation

		#region CheckRect
        /// <summary>
        /// Returns the rectangle for the check area.
        /// </summary>
        public virtual Rectangle CheckRect
        {
            get
            {
                Rectangle cr = this.rectValue;

                // The rectangle starts at the top-left corner of this element. The two switches
                // below only add offsets, so left and top alignments keep 0.
                Rectangle checkRect = new Rectangle( cr.Left, cr.Top, this.CheckSize.Width, this.CheckSize.Height );

				int checkRectX = 0;
				int checkRectY = 0;

				switch ( this.checkAlign )
				{
					case ContentAlignment.TopCenter :
					case ContentAlignment.MiddleCenter :
					case ContentAlignment.BottomCenter :
						// The center offset uses integer division. For example, a width of 100
						// gives (100 - 13) / 2 = 43.
						checkRectX = ( cr.Width - checkRect.Width ) / 2; break;
					case ContentAlignment.TopRight :
					case ContentAlignment.MiddleRight :
					case ContentAlignment.BottomRight :
						checkRectX = cr.Width - checkRect.Width;  break;
				}

				switch ( this.checkAlign )
				{
					case ContentAlignment.MiddleLeft :
					case ContentAlignment.MiddleCenter :
					case ContentAlignment.MiddleRight :
						// For example, a height of 20 gives (20 - 13) / 2 = 3. If the element is
						// shorter than 13, the offset becomes negative and the indicator sticks
						// out above it.
						checkRectY = ( cr.Height - checkRect.Height ) / 2; break;
					case ContentAlignment.BottomLeft :
					case ContentAlignment.BottomCenter :
					case ContentAlignment.BottomRight :
						checkRectY = cr.Height - checkRect.Height;  break;
				}

				checkRect.Offset( checkRectX, checkRectY );

                return checkRect;
            }
        }
		#endregion // CheckRect
		
		#region TextRect
		/// <summary>
		/// Returns the rectangle to draw the text in.
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				Rectangle textRect = this.rectValue;
				Rectangle checkRect = this.CheckRect;

				// Remove the check area.
				//
				switch ( this.checkAlign )
				{
					// With bottom-center alignment, the text keeps the top part and only loses the
					// check's height from the bottom.
					case ContentAlignment.BottomCenter :
						textRect.Height -= checkRect.Height; 
						break;
					case ContentAlignment.TopCenter :
					case ContentAlignment.MiddleCenter :
						// With top or middle center alignment, the text occupies the area below
						// the indicator. For a Rect spanning Top 0 to Bottom 40 with the check at
						// Bottom 26, the text gets Top 26 and Height 14.
						textRect.Height = this.Rect.Bottom - checkRect.Bottom;
						textRect.Offset( 0, checkRect.Bottom - this.Rect.Top );
						break;
					case ContentAlignment.TopRight :
					case ContentAlignment.MiddleRight :
					case ContentAlignment.BottomRight :
						// With right alignment, the text keeps the left part, narrowed by the
						// check's width.
						textRect.Width -= checkRect.Width; 
						break;
					default :
						// Left alignments, including the MiddleLeft default, put the text to the
						// right of the check.
						textRect.Width -= checkRect.Width;  
						textRect.Offset( checkRect.Width, 0 ); 
						break;
				}

				// The indentation is applied after the check area is removed. Because it shifts X
				// and shrinks Width by the same amount, the right edge stays put.
				textRect.X += this.textIndentation;
				textRect.Width  -= this.textIndentation;

				return textRect;
			}
		}
		#endregion // TextRect

		#region InvalidateBtnStateArea
		/// <summary>
		/// Invalidates the area where the check indicator is.
		/// </summary>
		protected override void InvalidateBtnStateArea( ) 
		{
			this.checkIndicator.Invalidate( );
		}
		#endregion // InvalidateBtnStateArea

		#region CheckState
		/// <summary>
		/// Property: Gets/Sets the check state.
		/// </summary>
        // Fires the Click event when the check state changes.
        //
		public override CheckState CheckState 
		{
			set
			{
				if ( this.checkState != value )
				{
                    this.checkState = value;

                    // Invalidation and the Click notification are skipped while the parent is
                    // drawing, so a change made during paint does not trigger a repaint or raise
                    // Click. The new state is still stored.
                    if ( !this.Parent.IsDrawing )
                    {
						// Invalidate the area where the check indicator is drawn.
						//
						this.InvalidateBtnStateArea( );

						// Click is raised only on an actual change, because the equality check
						// above filters out repeated assignments.
						base.OnClick( );
                    }
				}
			}
            get
            {
                return this.checkState;
            }
        }
		#endregion CheckState

		#region CheckAlign
		/// <summary>
		/// Returns or sets the check alignment
		/// </summary>
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlign;
			}
			set
			{
				// Combined or undefined enum values are rejected before they are stored, so the
				// alignment switches only ever see one of the nine named alignments.
				if ( !Enum.IsDefined(typeof( ContentAlignment ), value) )
				{
					throw new ArgumentException();
				}
				
				if ( value != this.checkAlign )
				{
					checkAlign = value;

                    if ( !this.Parent.IsDrawing )
					    this.Invalidate();
				}
			}
		}
		#endregion // CheckAlign

		#region ButtonStyle
		/// <summary>
		/// Returns the button style.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle 
		{
			get	{ return UIElementButtonStyle.Borderless; }
		}
		#endregion // ButtonStyle

		#region IsButtonStyleMouseActive
		/// <summary>
		/// Returns true if we need to show things when the mouse is over an element.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get { return true; }
		}
		#endregion IsButtonStyleMouseActive

		#region ButtonClick
		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		/// <returns>True of the element should be invalidated.</returns>
		protected override bool ButtonClick( )
		{
			// A click only ever sets the option to checked. Clicking an already checked option
			// leaves it checked. Writing the field directly bypasses the CheckState setter, so no
			// Click is raised from here.
			if ( CheckState.Unchecked == this.checkState )
				this.checkState = CheckState.Checked;

			// True asks the caller to invalidate the element, which takes the place of the
			// invalidation the setter would have done.
			return true;
		}
		#endregion // ButtonClick
    }
}
