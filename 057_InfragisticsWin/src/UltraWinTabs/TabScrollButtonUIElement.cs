using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabScrollButtonUIElement Class

	/// <summary>
	/// Defines a tab scroll button UI element class.
	/// </summary>
	public class TabScrollButtonUIElement : Infragistics.Win.SpinButtonUIElement
	{
		#region Member Vars

		private ScrollBarUIElement scrollBarElement;

		#endregion Member Vars

		#region Constructor
		
		/// <summary>
		/// Initializes a new <b>TabScrollButtonUIElement</b>
		/// </summary>
        /// <param name="orientation">The orientation of the scroll button.</param>
        /// <param name="parent">The parent element</param>
		public TabScrollButtonUIElement ( 
			Orientation orientation,
			UIElement parent) : this(
				orientation,
				parent,
				100,
				400)
		{

		}
		/// <summary>
		/// Initializes a new <b>TabScrollButtonUIElement</b>
		/// </summary>
        /// <param name="orientation">The orientation of the scroll button.</param>
        /// <param name="parent">The parent element</param>
        /// <param name="autoRepeatDelay">delay between fired events while the mouse is down in milliseconds</param>
		/// <param name="initialDelay">The initial delay in milliseconds before firing repeat events while the mouse is held down.</param>
		public TabScrollButtonUIElement ( 
			Orientation orientation,
			UIElement parent,
			int autoRepeatDelay,
			int initialDelay ) : 
			
			base( orientation, parent, autoRepeatDelay, initialDelay )
		{
		}
		#endregion Constructor

		#region Properties

        #region TabManager

        /// <summary>
		/// Returns the associated tab manager. (Read-Only) 
		/// </summary>
		public TabManager TabManager
		{
			get 
			{
				return this.GetContext( typeof( TabManager ), true ) as TabManager;
			}
		}

		#endregion TabManager

		#region ButtonStyle

		/// <summary>
		/// Returns the button style used by this spin button. (Read-Only) (Overrides UIElementButton.ButtonStyle)
		/// </summary>
		protected internal override Infragistics.Win.UIElementButtonStyle ButtonStyle
		{
			get
			{
				TabManager manager = this.TabManager;
				if ( manager != null )
					return manager.ScrollButtonStyleResolved;

				return base.ButtonStyle;
			}
		}

		#endregion ButtonStyle

		#region ContainedElement

		/// <summary>
		/// Returns the element displayed between the scroll buttons, or null if the thumb is not displayed. (Read-Only)
		/// </summary>
		protected override UIElement ContainedElement
		{
			get
			{
				// TabManager is not null-checked here, unlike ButtonStyle, so this needs a hosted
				// manager.
				if ( ( this.TabManager.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) == 0 )
					return null;

				return this.ScrollBarElement;
			}
		}

		#endregion ContainedElement

		#region ScrollBarElement

		private ScrollBarUIElement ScrollBarElement
		{
			get
			{
				// The scroll bar element is created lazily once and then reused.
				if ( this.scrollBarElement == null && this.TabManager != null )
					this.scrollBarElement = new ScrollBarUIElement( this, this.TabManager.ScrollBarInfo );

				// The thumb's button style is copied on every access, so changes to the manager
				// show without rebuilding the element.
				this.TabManager.ScrollBarInfo.ButtonStyle = this.TabManager.ScrollThumbButtonStyle;

				return this.scrollBarElement;
			}
		}

		#endregion ScrollBarElement

		#endregion Properties

		#region Methods

		#region OnSpinButtonClick

		/// <summary>
		/// Called when a spin button is clicked. Scrolls to the specified tab.
		/// </summary>
		/// <param name="direction">The direction of the spin (ScrollButton.Left or ScrollButton.Right)</param>
		/// <param name="spinButtonType">The type of the spin button element that was clicked</param>
		protected override void SpinButtonClick( ScrollButton direction, Infragistics.Win.SpinButtonTypes spinButtonType )
		{
			TabManager control = this.TabManager;

			// return if this is disposed or not allowed
			if ( control == null || control.Disposed
				)
				return;

			control.Spin( direction, spinButtonType );
		}
		#endregion OnSpinButtonClick


		#region OnCanSpin

		/// <summary>
		/// Overridden. Called when the spin button decides whether or not it should be enabled. Determines whether
		/// a spin button should be enabled.
		/// </summary>
		/// <param name="direction">Whether the spin is left or right</param>
		/// <param name="spinButtonType">The type of the spin button element</param>
		/// <returns>True if the spin button should be enabled.</returns>
		protected override bool CanSpin( ScrollButton direction, Infragistics.Win.SpinButtonTypes spinButtonType )
		{

			TabManager control = this.TabManager;

			// return if this is disposed or not allowed
			if ( control == null || control.Disposed
				)
				return false;
	
			return control.CanSpin( direction, spinButtonType );
		}
		#endregion OnCanSpin

        #region Reset

		internal void Reset(System.Windows.Forms.Orientation orientation)
		{
			this.Orientation = orientation;
		}

		#endregion Reset

		#region InitAppearance
		
		/// <summary>
		/// Called when the appearance has to be resovled. Derived classes can override to provide a default appearance.
		/// </summary>
		/// <param name="appearance">The appearance object to populate</param>
		/// <param name="requestedProps">Specifies which properties should be resolved</param>
		protected override void InitAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			TabManager manager = this.TabManager;

			// give our tabs a chance to init the appearance
			//
			if ( manager != null )
				manager.ResolveScrollButtonAppearance( ref appearance, ref requestedProps );
			
			// Back color defaults to transparent only when the manager did not resolve one, and
			// the flag is cleared so later resolution leaves it alone.
			if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

		}

		#endregion InitAppearance

		#region WindowsXP support
		
		#region DrawThemedSpinButton

		/// <summary>
		/// Draws the a spin element when the Windows XP theme is active.
		/// </summary>		
		/// <param name="drawParams">The draw parameters.</param>
		/// <returns>Returns true if themes are enabled and the spin button was drawn</returns>
		protected internal override bool DrawThemedSpinButton( ref UIElementDrawParams drawParams )
		{						
			SpinScrollButtonUIElement spinElement = drawParams.Element as SpinScrollButtonUIElement;
			
			if ( spinElement != null )
			{											
				// first draw a generic button border
				Orientation orientation = spinElement.Direction == ScrollButton.Left 
					|| spinElement.Direction == ScrollButton.Right ? 
					Orientation.Horizontal : Orientation.Vertical;
				
				// The themed thumb draws the button face. If theming fails, returning false lets
				// the caller use unthemed drawing.
				if ( ! XPThemes.ScrollBar.DrawScrollThumb( orientation, 
					ref drawParams, spinElement.Rect, drawParams.InvalidRect,
					spinElement.ButtonState, false ) )
				{
					// if we failed to draw using themes then return false
					return false;
				}
			
				// The glyph is drawn by the manager on top of the themed face, with no
				// pressed-state offset.
				this.TabManager.DrawScrollButton( ref drawParams, spinElement.Rect, spinElement.SpinButtonType, spinElement.Direction, true , Point.Empty );
				return true;
			}
			else
			{
				bool returnValue = base.DrawThemedSpinButton( ref drawParams );
				return returnValue;
			}
		}

		#endregion DrawThemedSpinButton

		#region DrawSpinButtonForeground

		/// <summary>
		/// Draws the border and foreground of a spin element when the Windows XP theme is active.
		/// </summary>		
		/// <param name="drawParams">The draw parameters.</param>
		/// <returns>Returns true if themes are enabled and the spin button was drawn</returns>
		protected internal override bool DrawSpinButtonForeground( ref UIElementDrawParams drawParams )
		{
			SpinScrollButtonUIElement spinElement = drawParams.Element as SpinScrollButtonUIElement;
			if ( spinElement != null )
			{
				// The glyph is shifted by the button's pressed-state image offset so it moves with
				// the button.
				Size imageOffset = DrawCache.GetButtonImageOffset(
					spinElement.ButtonState, 
					this.ButtonStyle,
					spinElement.ButtonType );

				Point offset = new Point(imageOffset.Width, imageOffset.Height);

				this.TabManager.DrawScrollButton(ref drawParams, spinElement.Rect, spinElement.SpinButtonType, spinElement.Direction, false, offset );

				return true;
			}
			return false;
		}
		
		#endregion DrawSpinButtonForeground

		#endregion WindowsXP support

		#region PositionChildElements

		/// <summary>
		/// Allows the derived element to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Tooltips are set after the base has created the spin buttons. Setting them earlier
			// would find no children.
			base.PositionChildElements();

            //Set the tip info on the spin button child elements
            foreach( UIElement child in this.ChildElements )
            {
                SpinScrollButtonUIElement button = child as SpinScrollButtonUIElement;
                if ( button != null )
                    button.ToolTipItem = this.TabManager.ToolTipProvider;
			}
		}

		#endregion PositionChildElements

		#region GetContainedElementExtent
		
		/// <summary>
		/// Returns the extent, including margins, that should be allocated to the object being
		/// contained by this element.
		/// </summary>
		/// <param name="buttonCount">The total number of buttons that the primary container is expected to show (SplitButton is counts as 2)</param>
		/// <param name="totalExtent">The total space available along the main axis of the orientation.</param>
		/// <returns>The desired extent of the contained element.</returns>
		protected override int GetContainedElementExtent( int buttonCount, int totalExtent )
		{
			// Without a manager, no space is kept for the thumb track.
			return this.TabManager != null ? this.TabManager.ScrollTrackExtentResolved : 0;
		}

		#endregion GetContainedElementExtent

		#endregion Methods
	}

	#endregion
}
