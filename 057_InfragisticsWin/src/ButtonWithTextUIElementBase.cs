using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win
{
	#region ButtonWithTextUIElementBase

	/// <summary>
	/// An element representing a button with text.
	/// </summary>
	public abstract class ButtonWithTextUIElementBase : ButtonUIElementBase
	{
		#region Private Members

		/// <summary>
		/// Null means the button has no text; PositionChildElements then leaves the child list
		/// empty.
		/// </summary>
		protected TextUIElement textElement;

		#endregion //Private Members

        #region Constructors
        protected ButtonWithTextUIElementBase( UIElement parent ) : base( parent )
		{
		}

		#endregion //Constructors

        #region Base Class Overrides

        #region InitAppearance
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Text is centred both ways by default. These run before the base, which may still
			// change the alignment through the toolbar colours or defaults.
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
				{
					appearance.TextHAlign = HAlign.Center;
					requestedProps &= ~AppearancePropFlags.TextHAlign;
				}
			}
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
				{
					appearance.TextVAlign = VAlign.Middle;
					requestedProps &= ~AppearancePropFlags.TextVAlign;
				}
			}


			base.InitAppearance( ref appearance, ref requestedProps );

		}
		#endregion //InitAppearance

		#region PositionChildElements

		protected override void PositionChildElements()
		{
            // Clear the child elements before re-adding the text element so
            // that the same text element is not added more than once.
            //
            if ( null != this.childElementsCollection )
                this.childElementsCollection.Clear( );
            
            // After the clear, a null text element leaves the button with no child elements.
            if ( null == this.textElement )
				return;

			this.ChildElements.Add( this.textElement );
            // The rect is worked out each time the layout runs, so the press offset in TextRect is
            // applied again after a state change.
            this.textElement.Rect = this.TextRect;
		}


		#endregion // PositionChildElements

		#region OnClick

		protected internal override void OnClick()
		{
			// Replaces the base click completely: no toggling, no ButtonClick, no base click,
			// whatever ButtonType and CanClickButton say.
			if ( this.leftButtonDown )
				this.FireClickEvent();
		}
		#endregion // OnClick

        #endregion Base Class Overrides

        #region Properties

        #region Text

        /// <summary>
        /// Returns or sets the text
        /// </summary>
		/// <remarks>
        /// <p class="body">Note: Setting this property to null will remove the text entirely.</p>
        /// </remarks>
		public string Text
		{
			get	{ return this.textElement == null ? null : this.textElement.Text; }
			set
			{
				if (null == value)
				{
					// Dropping the element removes the text on the next layout, since the child
					// list is rebuilt from this field.
					this.textElement	= null;
				}
				else
				{
					if (this.textElement == null)
						this.textElement = new TextUIElement( this, value );
					else 
						this.textElement.Text = value;
				}

                // Layout is marked dirty even when the value is unchanged, so any set forces a new
                // layout.
                this.childElementsCollectionDirty = true;

				if ( ! this.Parent.IsDrawing )
					this.Invalidate( false );
			}
		} 
        #endregion // Text

        #region Vertical
        /// <summary>
        /// Used to set whether the text will be displayed vertically instead of on a single line
        /// </summary>
		public bool Vertical
		{
			get	
			{
				return null != this.textElement && this.textElement.Vertical;
			}
			set 
			{
				// With no text element the value is dropped, so Vertical must be set after Text.
				if (null != this.textElement)
				{
					this.textElement.Vertical = value;
					this.childElementsCollectionDirty = true;

					if (!this.Parent.IsDrawing)
						this.Invalidate( false );
				}
			}
		} 
        #endregion // Vertical

        #region TextHAlign
        /// <summary>
        /// Horizontal alignment in which the ButtonUIElement text is displayed.
        /// </summary>
		public HAlign TextHAlign
		{
			get
			{	
				if ( this.textElement != null )
					return this.textElement.TextHAlign;
				else
					return HAlign.Default;
			}
			set
			{
				// The enum check runs only when there is text and the value differs. With no text,
				// even an undefined value is ignored without an error.
				if ( this.textElement != null && this.textElement.TextHAlign != value )
				{
					if ( ! System.Enum.IsDefined( typeof(HAlign), value ) )
						throw new System.ArgumentException();

					this.textElement.TextHAlign = value;
					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		} 
        #endregion // TextHAlign

        #region TextVAlign
        /// <summary>
        /// Vertical alignment in which the ButtonUIElement text is displayed.
        /// </summary>
        public VAlign TextVAlign
		{
			get
			{	
				if ( this.textElement != null )
					return this.textElement.TextVAlign;
				else
					return VAlign.Default;
			}
			set
			{
				// As with TextHAlign, validation and storage need an existing text element.
				if ( this.textElement != null && this.textElement.TextVAlign != value )
				{
					if ( ! System.Enum.IsDefined( typeof(VAlign), value ) )
						throw new System.ArgumentException();

					this.textElement.TextVAlign = value;
					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		} 
        #endregion // TextVAlign

        #region TextRect
        /// <summary>
        /// Returns the rect to be used when drawing the text
        /// </summary>
		public abstract Rectangle TextRect { get; }
        #endregion // TextRect

        #endregion // Properties	
	}

	#endregion // ButtonWithTextUIElementBase




    #region ButtonUIElement Implementation

    /// <summary>
    /// A UIElement representing a button
    /// </summary>
    public class ButtonUIElement : ButtonWithTextUIElementBase
    {

		#region Constructor
		public ButtonUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion //Constructor
	
		/// <summary>
		/// Invalidates the button state area.
		/// </summary>
		protected override void InvalidateBtnStateArea()
		{
            // We just need to dirty the child elements here instead
            // because we use the same rect for the button for both drawing
            // the borders and the text
            //
			this.DirtyChildElements( true );
		}

        #region TextRect
        /// <summary>
        /// Returns the client rect to use when drawing the text 
        /// </summary>
		public override Rectangle TextRect
		{
			get 
			{
				// The text offset depends on the adjusted style, state and type. A pressed
				// button's offset shifts the text rect to give the pushed-in look.
				UIElementButtonStyle	buttonStyle = DrawUtility.AdjustedButtonStyle( this.ButtonStyle, this );
				Size					offset		= DrawCache.GetButtonTextOffset( this.ButtonState, buttonStyle, this.ButtonType );

				Rectangle r = this.RectInsideButtonBorders;
				// Example: an inner rect of 3,3,74,18 with an offset of 1,1 gives 4,4,74,18; the
				// size stays the same.
				r.Offset( offset.Width, offset.Height );

				return r;
			}
		}

		#endregion // TextRect
	}

	#endregion // ButtonUIElement Implementation  

    #region CheckIndicatorUIElement Implementation
    /// <summary>
    /// A UIElement representing a check box
    /// </summary>
    public class CheckIndicatorUIElement : UIElement
    {
        #region Private Members
        /// <summary>
        /// Must not be null; DrawForeground and DrawTheme dereference it without a check.
        /// </summary>
        IButtonDrawStateSource buttonDrawStateSource = null;
        /// <summary>
        /// Stored only; no drawing code here reads it, since the state comes from the source.
        /// </summary>
        private bool threeState = false;
        #endregion Private Members

        #region Constructor
        public CheckIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource  ) : base( parent )
        {
            this.buttonDrawStateSource = buttonDrawStateSource;
        }
        #endregion // Constructor
        #region Base Class Overrides

        #region DrawBackColor
        /// <summary>
        /// Causes the element to draw it's background color.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        /// <remarks>
        /// <p class="body">Note: When overriding this method, DO NOT call the base class equivalent.</p>
        /// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        #endregion // DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Called to when element should draw its associated image background.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }
        #endregion // DrawImageBackground

        #region DrawBorders
        /// <summary>
        /// Called when the element should draw its border area.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        /// <remarks>
        /// <p class="body">Note: When overriding this method, DO NOT call the base class equivalent.</p>
        /// </remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
        }
        #endregion // DrawBorders

        #region DrawForeground
        /// <summary>
        /// Causes the element to draw its foreground.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            System.Windows.Forms.ButtonState state = this.buttonDrawStateSource.ButtonDrawState;

            // When printing with a scaled page, the check box is drawn at pixel size into a
            // bitmap, which is then stretched into Rect. That keeps the ControlPaint glyph in
            // proportion.
            if ( drawParams.IsPrint && drawParams.Graphics.PageScale != 1.0f )
            {
                int width	= this.Rect.Width;
                int height	= this.Rect.Height;

				Bitmap bitmap = new Bitmap( width, height );
				Graphics graphics = Graphics.FromImage( bitmap );

				// The bitmap starts transparent, so the back colour is painted first to keep the
				// box from showing through.
				DrawUtility.DrawBackColor( drawParams.ControlElement != null ? drawParams.ControlElement.Control : null,
					graphics, ref drawParams.AppearanceData,
					new Rectangle( 0, 0, width, height ), new Rectangle( 0, 0, width, height ), this.Enabled );

				if ( this.buttonDrawStateSource.CheckState == CheckState.Indeterminate )
					ControlPaint.DrawMixedCheckBox( graphics, new Rectangle( 0, 0, width, height ), state );
				else
					ControlPaint.DrawCheckBox( graphics, new Rectangle( 0, 0, width, height ), state );

				// Copies the whole bitmap in pixel units into this.Rect in page units; the page
				// scale does the resizing.
				drawParams.Graphics.DrawImage( bitmap, this.Rect, 0, 0, width, height, GraphicsUnit.Pixel );

				if ( graphics != null )
					graphics.Dispose();

				graphics = null;

				if ( bitmap != null )
					bitmap.Dispose();

				bitmap = null;
            }
            else
            {
                // Screen and unscaled printing draw straight into the element rect with no
                // temporary bitmap.
                if (this.buttonDrawStateSource.CheckState == CheckState.Indeterminate)
                    drawParams.DrawMixedCheckBox(this.rectValue, state);
                else
                    drawParams.DrawCheckBox(this.rectValue, state);
            }
        }
        #endregion // DrawForeground

        #region DrawTheme
        /// <summary>
        /// Called to draw the element using the XP theme API.
        /// </summary>
        /// <param name="drawParams">Provides draw parameters to use while drawing.</param>
        /// <returns>True if the element was successfully drawn, false if XP themes are not supported.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return XPThemes.Button.DrawCheckBox(ref drawParams, this.Rect, drawParams.InvalidRect, this.buttonDrawStateSource.ElementButtonState, this.buttonDrawStateSource.CheckState);
        }
        #endregion // DrawTheme

        #endregion // Base Class Overrides       	
        #region Properties
        internal bool ThreeState
        {
            get
            {
                return threeState;
            }
            set
            {
                threeState = value;
            }
        }
        #endregion // Properties
    }

	#endregion //CheckIndicatorUIElement Implementation
}
