using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinSchedule.WeekView;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// UIElement used when rendering a <see cref="UltraWeekView"/>.
	/// </summary>
	/// <seealso cref="UltraDayViewUIElement"/>		
	public class UltraWeekViewUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of the UltraWeekViewUIElement class.
		/// </summary>
		/// <param name="ultraWeekView">The UltraWeekView associated with this UIElement.</param>
		public UltraWeekViewUIElement( UltraWeekView ultraWeekView)
			: base( ultraWeekView, ultraWeekView ){}

		#region [Overrides]

		/// <summary>
		/// Returning true opts this element into vertical mouse panning, so OnMousePanVertical
		/// below is called when the user pans.
		/// </summary>
		protected override bool SupportsVerticalMousePanning 
		{ 
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Called when mouse panning vertical event occurs. 
		/// </summary>
		protected override void OnMousePanVertical( int delta )
		{
			if ( 0 == delta )
				return;

			// The cast targets the shared month-view base, not UltraWeekView, because
			// ScrollControl and ScrollChangeSmall are taken from that base; the scroll is by the
			// small step.
			UltraMonthViewSingleBase weekView = this.Control as UltraMonthViewSingleBase;
			// A negative delta scrolls down and a positive one scrolls up; zero returns early
			// above, so no scroll with a zero amount is ever requested.
			bool isScrollDown = delta < 0;
			weekView.ScrollControl( weekView.ScrollChangeSmall, isScrollDown, ScrollEventType.SmallDecrement, true );
		}

		#endregion [Overrides]
		
		#region [Public Properties]

		/// <summary>
		/// Returns the resolved BorderStyle for this UIElement. Used internally by the framework.
		/// </summary>		
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
                UltraWeekView ultraDayView = (UltraWeekView)this.Control;
                return ultraDayView.GetResolvedBorderStyle();
			}
		}

        /// <summary>
        /// Returns the current states of the control. 
        /// <br />Derived classes need to override this prop and return their own state flags appropriately.
        /// </summary>
		protected override long CurrentState
		{
			get
			{
                UltraWeekView ultraDayView = (UltraWeekView)this.Control;
                // The control's state value is narrowed to int before being widened back to long.
                return (int)ultraDayView.CurrentState;
			}
		}

		/// <summary>
		/// Returns the resolved KeyActionMappings for this UIElement. Used internally by the framework.
		/// </summary>		
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get
			{
                UltraWeekView ultraDayView = (UltraWeekView)this.Control;
                return ultraDayView.KeyActionMappings;
			}
		}

		/// <summary>
		/// Performs the specified key action on the control.
		/// </summary>
		/// <param name="actionCode">The actioncode we are trying to perform</param>
		/// <param name="shiftKeyDown">Whether the shift key is pressed.</param>
		/// <param name="ctlKeyDown">Whether the ctrl key is pressed.</param>
		/// <returns>Always returns true.</returns>		
		protected override bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
            UltraWeekView ultraDayView = (UltraWeekView)this.Control;

            // call perform action on control
            ultraDayView.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
			// The key is always reported as handled, whatever the control's PerformKeyAction does
			// with it.
			return true;
		}

        #endregion //[Public Properties]

        #region [Protected Properties]

        /// <summary>
        /// The default value to use to determine whether to display borders.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get { return Border3DSide.All; }
        }

        /// <summary>
        /// Returns the initial capacity for the child elements array used when positioning.
        /// </summary>
        protected override int ChildElementArrayCapacity
        {
            get { return 10; }
        }

        /// <summary>
        /// This method will give the UIElement chance to position its child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraWeekView ultraDayView = (UltraWeekView)this.Control;

            // The previous children are kept so ExtractExistingElement can reuse the week area and
            // scrollbar elements instead of allocating new ones on every layout pass.
            UIElementsCollection oldElements = this.childElementsCollection;

            if (null != childElementsCollection)
            {
                // Clearing the field makes ChildElements start empty; children taken from
                // oldElements are added back below.
                childElementsCollection = null;
            }

            // get the scrollbar rect
            Rectangle rectScrollbar = new Rectangle();

            // if the scrollbar is visible then get its rect
            if (ultraDayView.ScrollbarVisible)
            {
                rectScrollbar = ConfigureScrollbar();
            }

            // The week area gets the inner width minus the scrollbar width; with an inner width of
            // 500 and a 17-pixel scrollbar it is 483 wide.
            Rectangle rectDayViewArea = new Rectangle(this.RectInsideBorders.Left, this.RectInsideBorders.Top,
                    this.RectInsideBorders.Width - rectScrollbar.Width,
                    this.RectInsideBorders.Height);

            // The week area is added first so that the scrollbar, added after it, is drawn over
            // it.
            CreateWeekAreaUIElement(oldElements, rectDayViewArea);

            // Created after the week area element so it draws over it.
            // Only draw scrollbars when necessary.
            //
            if (ultraDayView.ScrollbarVisible)
                this.CreateScrollbarUIElement(oldElements, rectScrollbar);
        }

        #endregion //[Protected Properties]

        #region [Private Methods]

        /// <summary>
        /// Calculates the rect of the scrollbar inside the element.
        /// </summary>
        private Rectangle ConfigureScrollbar()
        {
            UltraWeekView ultraDayView = (UltraWeekView)this.Control;
            // The scrollbar sits flush with the right inner edge: with Left 2, Width 500 and a
            // scrollbar width of 17, x is 2 + 483 = 485.
            int x = this.RectInsideBorders.Left + (this.RectInsideBorders.Width - ultraDayView.GetScrollbarWidth());
            int y = this.RectInsideBorders.Top;
            return new Rectangle(x, y, ultraDayView.GetScrollbarWidth(), this.RectInsideBorders.Height);
        }

        /// <summary>
        /// Create the UIElement that displays the contents of the <see cref="UltraWeekView"/>.
        /// </summary>
        /// <param name="oldElements">Array of the old elements.</param>
        /// <param name="rect">The rect to position the UIElement.</param>
        /// <returns>The newly crated WeekAreaUIElement.</returns>		
        private WeekAreaUIElement CreateWeekAreaUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            UltraWeekView ultraCalendar = (UltraWeekView)this.Control;

            // An existing week area element is reused and reinitialized with the current visible
            // week and rectangle; a new one is only built when none was found.
            WeekAreaUIElement element = (WeekAreaUIElement)ExtractExistingElement(oldElements, typeof(WeekAreaUIElement), true);
            
            Week visibleWeek = ultraCalendar.VisibleWeek;

            if (null == element)
            {
                element = new WeekAreaUIElement(this, visibleWeek);
                element.Rect = rect;
            }
            else
            {
                element.ReInitializeElement(visibleWeek, rect);
            }

            this.ChildElements.Add(element);

            return element;
        }

        /// <summary>
        /// Creates the scroll bar ui element.
        /// </summary>
        /// <param name="oldElements">Array of the old elements</param>
        /// <param name="rect">The rect to position the UIElement.</param>
        private void CreateScrollbarUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            // The scrollbar element is reused when present; only its rectangle is refreshed, since
            // it stays bound to the control's scrollBar.
            ScrollBarUIElement element = (ScrollBarUIElement)ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);
            if (null == element)
            {
                UltraWeekView ultraWeekView = (UltraWeekView)this.Control;
                element = new ScrollBarUIElement(this, ultraWeekView.scrollBar);
            }

            // configure the scrollbar
            element.Rect = rect;

            this.ChildElements.Add(element);
        }

        #endregion //[Private Methods]
        
        #region [Public Properties]

        /// <summary>
        /// Returns or sets the default mouse cursor to be used for the UIElement.
        /// </summary>
        public override Cursor Cursor
		{
			get
			{
                UltraMonthViewSingleBase ultraWeekView = (UltraMonthViewSingleBase)this.Control;

				// Only the Cursor flag is requested, so other appearance properties are not
				// resolved here.
				AppearanceData resolvedAppearance = new AppearanceData();

				AppearancePropFlags flags = AppearancePropFlags.Cursor;
				ultraWeekView.ResolveControlAppearance( ref resolvedAppearance, ref flags );

				// With no cursor set in the resolved appearance, the default arrow cursor is used.
				if ( resolvedAppearance.Cursor != null )
					return resolvedAppearance.Cursor;

				return Cursors.Default;	
			}
		}

		#endregion //[Public Properties]

		#region [Protected Properties]
	
		// Overriden to make sure the children of the UIElement are always clipped to rect
		/// <summary>
		/// This property returns a boolean whether the children of this UIElement should be clipped to the interior of the UIElement instead of flowing over it.
		/// </summary>
		/// <value>Override this property to make a UIElement always clip its childern inside.</value>
		/// <seealso cref="UIElement.VisibleRect"/>
        protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Initializes the UIElement's resolved appearance object.
        /// </summary>
        /// <param name="appearance">The AppearanceData instance that should be initialized with the properties that have been resolved.</param>
        /// <param name="requestedProps">The flags indicating which properties are to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraWeekView dayView = (UltraWeekView)this.Control;

            dayView.ResolveControlAppearance( ref appearance, ref requestedProps);	
        }

		#endregion //[Protected Properties]
	}
}
