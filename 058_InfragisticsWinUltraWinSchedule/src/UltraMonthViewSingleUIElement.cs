using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>
    /// Represents a control element that displays 
    /// <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle"/> objects
    /// </summary>
	public class UltraMonthViewSingleUIElement : ControlUIElementBase
	{
        /// <summary>
        /// Creates an instance of the <see cref="UltraMonthViewSingleUIElement"/> class.
        /// </summary>
        public UltraMonthViewSingleUIElement(UltraMonthViewSingle ultraMonthViewSingle)
            : base(ultraMonthViewSingle, ultraMonthViewSingle)
        {
        }

        #region Overridden Properties

        /// <summary>
        /// Gets a value indicating whether the object can be scrolled vertically.
        /// </summary>
        protected override bool SupportsVerticalMousePanning { get { return true; } }

        /// <summary>
        /// Performs the vertical mouse panning.
        /// </summary>
        /// <param name="delta">The number of mouse clicks</param>
        protected override void OnMousePanVertical(int delta)
        {
            // A zero delta carries no direction, so nothing is scrolled.
            if (0 == delta)
                return;

            // This is an "as" cast with no null check, so the element must be owned by an
            // UltraMonthViewSingle, or the next member access throws.
            UltraMonthViewSingle monthViewSingle = this.Control as UltraMonthViewSingle;

			// A negative delta means upward movement. Only the sign is used for direction; the
			// magnitude decides the amount and the event type.
			bool scrollUp = delta < 0;

			int scrollChangeAmount = monthViewSingle.ScrollChangeSmall;
			ScrollEventType scrollType = ScrollEventType.SmallIncrement;
			if ( scrollUp )
				scrollType = ScrollEventType.SmallDecrement;
			else
				scrollType = ScrollEventType.SmallIncrement;

			// Small deltas (magnitude 200 or less) scroll by one small change. Larger deltas scale
			// the small change by |delta|/100; with a small change of 1 and delta -350 this gives
			// 1*350/100 = 3 (integer division), scrolling up.
			if ( Math.Abs(delta) > 200 )
			{
				// Integer division truncates, so the amount grows in whole steps only. If the
				// product overflows int the result wraps, so deltas stay bounded by the panning
				// source.
				scrollChangeAmount = monthViewSingle.ScrollChangeSmall * Math.Abs(delta) / 100;
				// An amount exactly equal to the large change is reported as a large step, and
				// anything above it is reported as thumb tracking. An amount below the large
				// change keeps the small step type.
				if ( scrollChangeAmount == monthViewSingle.ScrollChangeLarge )
				{
					if ( scrollUp )	scrollType = ScrollEventType.LargeDecrement;
					else			scrollType = ScrollEventType.LargeIncrement;
				}
				else if ( scrollChangeAmount > monthViewSingle.ScrollChangeLarge )
					scrollType = ScrollEventType.ThumbTrack;
			}

			monthViewSingle.ScrollControl(scrollChangeAmount, scrollUp, scrollType, true);
        }

        /// <summary>
        /// Gets the border style of the UI element
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
                return monthView.GetResolvedBorderStyle();
            }
        }

        /// <summary>
        /// Gets the current state of the UI element
        /// </summary>
        protected override long CurrentState
        {
            get
            {
                UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
                // The control's state is narrowed to int before being widened back to long. Only
                // bits that fit in an int reach the base class.
                return (int)monthView.CurrentState;
            }
        }

		/// <summary>
		/// Returns the KeyActionMappings collection of the control.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
				return monthView.KeyActionMappings;
			}
		}

		/// <summary>
		/// Performs the action identified by the actionCode.
		/// </summary>
		/// <param name="actionCode">The action.</param>
		/// <param name="shiftKeyDown">Flag that is set if the shift key is currently pressed.</param>
		/// <param name="ctlKeyDown">Flag that is set if the control key is currently pressed.</param>
		protected override bool PerformKeyAction(System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			monthView.PerformKeyAction(actionCode, shiftKeyDown, ctlKeyDown);
			// This always returns true, whatever the control does with the action.
			return true;
		}

        /// <summary>
        /// Gets the border sides of the element.
        /// </summary>
        public override Border3DSide BorderSides
        {
			get { return Border3DSide.All; }
		}

        /// <summary>
        /// Gets the initial capacity for the child elements collection of this element
        /// </summary>
        protected override int ChildElementArrayCapacity
        {
            get
            {
                // This is an initial capacity hint only. At most four children are added in
                // PositionChildElements.
                return 10;
            }
        }

        /// <summary>
        /// Called by the layout manager to position child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            int y = 0;

            UltraMonthViewSingle ultraMonthViewSingle = (UltraMonthViewSingle)this.Control;

            PreWeekAreaUIElement preWeekArea = null;

            // The previous children are kept so that the Create helpers can reuse matching
            // elements through ExtractExistingElement. Any element not reclaimed is dropped from
            // the new collection.
            UIElementsCollection oldElements = this.childElementsCollection;

            // The child collection is cleared before the early return below. With no visible weeks
            // or days, the element therefore ends up with no children at all.
            if (null != this.childElementsCollection)
                this.childElementsCollection = null;

            // We can't perform layout if there are no visible weeks or days
            if (ultraMonthViewSingle.VisibleWeeks < 1 || ultraMonthViewSingle.GetNumberOfVisibleDays() == 0)
                return;

            if (ultraMonthViewSingle.DayOfWeekHeadersVisible)
            {
                // Only the header height matters here. It becomes the top offset for the
                // week-number column and the month area, so the header must be added first.
                y = this.AddDayOfWeekHeaderAreaUIElement(oldElements).Height;
            }

            Rectangle scrollbarRect = new Rectangle();

            // The scrollbar rectangle is computed before the month area because its width is
            // subtracted from the month area. When the scrollbar is hidden it stays empty, with a
            // width of 0.
            if (ultraMonthViewSingle.ScrollbarVisible)
                scrollbarRect = this.ConfigureScrollbar();

            if ( ultraMonthViewSingle.WeekNumbersVisible )
            {
                int preWeekAreaWidth = ultraMonthViewSingle.GetPreWeekAreaWidth();

                Rectangle preWeekRect = new Rectangle(
                    this.RectInsideBorders.Left, 
                    this.RectInsideBorders.Top + y, 
                    preWeekAreaWidth, 
                    this.RectInsideBorders.Height - y
                );

                preWeekArea = this.CreatePreWeekAreaUIElement(oldElements, preWeekRect);
            }

            // Calculate the width of the prewekarea element however, and subtract it from the space
            // allotted to the month area element.
            // 
            int preWeekWidthP = 0;

            // When week numbers are hidden, the month area starts at the left inner edge with full
            // width.
            if ( null != preWeekArea )
                preWeekWidthP = preWeekArea.Rect.Width;

            // The month area fills what the other parts leave. For example, inner width 500, week
            // column 30 and scrollbar 17 give a width of 453 starting 30 pixels in.
            Rectangle monthAreaRect = new Rectangle(
                this.RectInsideBorders.Left + preWeekWidthP, 
                this.RectInsideBorders.Top + y,
                this.RectInsideBorders.Width - scrollbarRect.Width - preWeekWidthP, 
                this.RectInsideBorders.Height - y
            );

            this.CreateMonthAreaUIElement(oldElements, monthAreaRect);

            // The scrollbar is added last, so it follows the month area in the child order. Its
            // rectangle spans the full inner height, beside the header as well.
            if (ultraMonthViewSingle.ScrollbarVisible)
            {
                monthAreaRect = scrollbarRect;
                this.CreateScrollbarUIElement(oldElements, monthAreaRect);
            }
        }

		/// <summary>
		/// Called to get the cursor for this element
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
                UltraMonthViewSingleBase monthView = (UltraMonthViewSingleBase)this.Control;
                AppearanceData appData = new AppearanceData();
                // Only the cursor property is requested, so resolving it leaves the rest of
                // appData untouched.
                AppearancePropFlags flags = (AppearancePropFlags)AppearancePropFlags.Cursor;
                monthView.ResolveControlAppearance(ref appData, ref flags);
                
                // When no appearance specifies a cursor, the default arrow is used.
                if (appData.Cursor != null)
                    return appData.Cursor;
                
                return System.Windows.Forms.Cursors.Default;
			}
		}

        /// <summary>
        /// Determines whether child are clipped within the bounds of <see cref="UIElement.childElementsCollection"/>
        /// </summary>
        protected override bool ClipChildren { get { return true; } }

        #endregion Overrided Properties

		#region Private Method

        #region ConfigureScrollbar

        private Rectangle ConfigureScrollbar()
        {
            UltraMonthViewSingle ultraMonthViewSingle = (UltraMonthViewSingle)this.Control;
            // The scrollbar sits flush against the right inner edge. For example, left 2, inner
            // width 500 and scrollbar width 17 give x = 485.
            int left = this.RectInsideBorders.Left + (this.RectInsideBorders.Width - this.UltraMonthViewSingle.GetScrollbarWidth());
            int top = this.RectInsideBorders.Top;
            Rectangle rect = new Rectangle(left, top, ultraMonthViewSingle.GetScrollbarWidth(), this.RectInsideBorders.Height);
            return rect;
        }
        #endregion ConfigureScrollbar

        #region AddDayOfWeekHeaderAreaUIElement

        private Rectangle AddDayOfWeekHeaderAreaUIElement(UIElementsCollection oldElements)
        {
            UltraMonthViewSingle ultraMonthViewSingle = (UltraMonthViewSingle)this.Control;

            // end goal was to obtain a rectangle
            Rectangle headerRect = this.UltraMonthViewSingle.GetGenericHeaderRect();
            int height = headerRect.Height;
            // The width comes from the control element's inner rectangle, not from this element's.
            // When the scrollbar is visible, its width is taken off so the header does not overlap
            // it.
            int width = ((UIElement)this.ControlElement).RectInsideBorders.Width;
            if ( this.UltraMonthViewSingle.ScrollbarVisible )
                width -= this.UltraMonthViewSingle.GetScrollbarWidth();

            Rectangle rect = new Rectangle(
                this.RectInsideBorders.Left,
                this.RectInsideBorders.Top,
                width,
                height
            );

            this.CreateDayOfWeekHeaderAreaUIElement(oldElements, rect);

            return rect;
        }
        #endregion AddDayOfWeekHeaderAreaUIElement

        #region CreatePreWeekAreaUIElement

        private PreWeekAreaUIElement CreatePreWeekAreaUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            // The final argument passed to ExtractExistingElement is true, and any match from the
            // old collection is reused. A new element is created only when none is found. Each of
            // the Create helpers below follows this same pattern.
            PreWeekAreaUIElement preWeekAreaUIElement = 
                (PreWeekAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(PreWeekAreaUIElement), true);

            if (null == preWeekAreaUIElement)
                preWeekAreaUIElement = new PreWeekAreaUIElement(this);


            // The rectangle is reassigned on every layout pass, whether the element is reused or
            // new.
            preWeekAreaUIElement.Rect = rect;
            this.ChildElements.Add(preWeekAreaUIElement);

            return preWeekAreaUIElement;
        }
        #endregion CreatePreWeekAreaUIElement

        #region CreateDayOfWeekHeaderAreaUIElement

        private void CreateDayOfWeekHeaderAreaUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            DayOfWeekHeaderAreaUIElement dayOfWeekHeaderAreaUIElement = 
                (DayOfWeekHeaderAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayOfWeekHeaderAreaUIElement), true);

            if (null == dayOfWeekHeaderAreaUIElement)
                dayOfWeekHeaderAreaUIElement = new DayOfWeekHeaderAreaUIElement(this);


            dayOfWeekHeaderAreaUIElement.Rect = rect;
            this.ChildElements.Add(dayOfWeekHeaderAreaUIElement);
        }
        #endregion CreateDayOfWeekHeaderAreaUIElement

        #region CreateScrollbarUIElement

        private void CreateScrollbarUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            ScrollBarUIElement scrollBarUIElement = 
                (ScrollBarUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ScrollBarUIElement), true);

            if (null == scrollBarUIElement)
                scrollBarUIElement = new ScrollBarUIElement(this, this.UltraMonthViewSingle.scrollBar);


            scrollBarUIElement.Rect = rect;
            this.ChildElements.Add(scrollBarUIElement);
        }
        #endregion CreateScrollbarUIElement

        #region CreateMonthAreaUIElement

        private void CreateMonthAreaUIElement(UIElementsCollection oldElements, Rectangle rect)
        {
            MonthAreaUIElement monthAreaUIElement = 
                (MonthAreaUIElement)UIElement.ExtractExistingElement(oldElements, typeof(MonthAreaUIElement), true);

            if (null == monthAreaUIElement)
                monthAreaUIElement = new MonthAreaUIElement(this);

            monthAreaUIElement.Rect = rect;
            this.ChildElements.Add(monthAreaUIElement);
        }
        #endregion CreateMonthAreaUIElement

		#endregion Private Method

		#region UltraMonthViewSingle

		/// <summary>
		/// Returns the control.
		/// </summary>
		public UltraMonthViewSingle UltraMonthViewSingle { get { return (UltraMonthViewSingle)this.Control; } }

		#endregion UltraMonthViewSingle

		#region InitAppearance
		
		/// <summary>
		/// Initializes the appearance for this element.
		/// </summary>
		/// <param name="appearance">Appearance structure to set</param>
		/// <param name="requestedProps">Specifies the properties to be resolved</param>
		/// <remarks>
		/// <para class="body">This method is called by the system during the drawing process to determine
		/// how the control should appear.</para>
		/// <para class="note">Note:</para>
		/// <para class="body">The base object maintains a cached appearance which it uses internally for performance reasons. 
		/// Therefore, the appearance that is passed to this method will already be initialized with settings from 
		/// the base object.</para>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraMonthViewSingle ultraSchedule = (UltraMonthViewSingle)this.Control;

            // The appearance is resolved by the control, so this element and the control share the
            // same settings.
            ultraSchedule.ResolveControlAppearance(ref appearance, ref requestedProps);
		}
		#endregion //InitAppearance
    }
}
