/*
 * Lays out one week row of a single-month calendar view. It builds one day cell per visible day,
 * then places bars for appointments and holidays that span more than one date across those cells.
 * Days whose remaining space cannot hold another bar get "more activity" indicators instead.
 * PositionChildElements drives the work and creates the day cells first, because every later step
 * reads their dates, rectangles and the shrinking multi-day activity area each cell reports. Each
 * activity is placed by walking the cells left to right, keeping a pending element and rectangle
 * that grow one cell at a time until the activity ends, space runs out or the row ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
    /// A WeekUIElement is a child of a WeeksContainerUIElement and parent of some DayUIElements. WeekUIElement is responsible 
    /// for initializing the DayUIElements for the week as well as UIElements for appointments and holidays.
    /// </summary>
	public class WeekUIElement : UIElement
	{
        /// <summary>
        /// First visible day of this row. It is the starting date for laying out the day cells and
        /// the key used to look up Week; it holds DateTime.MinValue until the constructor or
        /// InitElement sets it.
        /// </summary>
        DateTime firstVisibleDayInWeek = DateTime.MinValue;
        /// <summary>
        /// Cached Week for firstVisibleDayInWeek. Null means not yet looked up, and InitElement
        /// clears it when the first day changes.
        /// </summary>
        Week week = null;
        /// <summary>
        /// Position of this row among the visible weeks; -1 until the constructor or InitElement
        /// assigns it.
        /// </summary>
        int visiblePosition = -1;

        #region Constructor

		/// <summary>
		/// Creates an instance of WeekUIElement.
		/// </summary>
		/// <param name="parent">The element that should be the parent of the WeekUIElement.</param>
		/// <param name="visiblePosition">The visible position of the corresponding week.</param>
		/// <param name="firstVisibleDayInWeek">The first visible day in the corresponding week.</param>
		public WeekUIElement( UIElement parent, int visiblePosition, DateTime firstVisibleDayInWeek ) 
			: base( parent )
		{
            this.visiblePosition = visiblePosition;
            this.firstVisibleDayInWeek = firstVisibleDayInWeek;
        }
		#endregion // Constructor

		#region Props

		/// <summary>
		/// Returns the visibile position of the week.
		/// </summary>
		public int VisiblePosition
		{
			get { return this.visiblePosition; }
		}

		/// <summary>
		/// Returns the corresponding Week that is being displayed.
		/// </summary>
		public Week Week
		{
			get 
			{
                // Looked up once from the control's CalendarInfo and reused on later reads, so the
                // lookup only repeats after InitElement has reset the cache.
                if (week == null)
                {
                    week = ((UltraMonthViewSingle)Control).CalendarInfo.GetWeek(firstVisibleDayInWeek);
                }
                return week; 
            }
		}

        internal DateTime FirstVisibleDayInWeek
        {
            get { return firstVisibleDayInWeek; }
        }
        #endregion // end Props

        #region Methods

		// OVERRIDES

        /// <summary>
        /// Initialize appearance structure for the WeekUIElement.
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            // Appearance is resolved per week, keyed by the week number together with its year
            // number, both read through the lazily cached Week.
            monthViewSingle.CalendarLook.ResolveWeekAppearance(this.Week.WeekNumber, this.Week.Year.YearNumber, ref appearance, ref requestedProps);
        }

        // OVERRIDES
        /// <summary>
        /// Adds UIElementsfor subelements(days, appointments and holidays) to the collection of child elements.
        /// </summary>
		protected override void PositionChildElements( )
		{
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            // Kept so that AddDayUIElements can pull day cells from the previous layout and reuse
            // them instead of creating new ones.
            UIElementsCollection oldChildElements = this.childElementsCollection;

            if ( this.childElementsCollection != null )
            {
                // This is necessary to prevent the creation of another ChildElementsCollection
                this.childElementsCollection = null;
            }

            // Day cells must exist before any bars, since bar placement and the earliest-activity
            // search read the cells' dates, rectangles and multi-day areas.
            AddDayUIElements( oldChildElements );

            // With no activity display enabled, the row shows only its day cells.
            if ( monthViewSingle.ActivityDisplayStyle == ActivityDisplayStyleEnum.None )
                return;

            // Whichever kind of activity is found first in this week is placed first. Each
            // placement shrinks the day cells' free multi-day area, so the collection processed
            // first gets first claim on the space. For example, if the first covered day has both
            // a multi-day holiday and a multi-day appointment, the holiday pass runs first.
            Object multiDayActivity = GetEarliestVisibleMultidayActivityInThisWeek( );

            if ( multiDayActivity == null )
                return;

            // ActivityDisplayStyle is a flag set. Each collection is placed only when its own bit
            // is set, whichever kind was found earliest.
            if ( multiDayActivity is Appointment )
            {
                if ( (monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) != 0 )
                {
                    AddMultiDayActivityUIElements( monthViewSingle.CalendarInfo.Appointments );
                }
                if ( (monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) != 0 )
                {
                    AddMultiDayActivityUIElements( monthViewSingle.CalendarInfo.Holidays );
                }
            }
            else
            {
                if ( (monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) != 0 )
                {
                    AddMultiDayActivityUIElements( monthViewSingle.CalendarInfo.Holidays );
                }
                if ( (monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) != 0 )
                {
                    AddMultiDayActivityUIElements( monthViewSingle.CalendarInfo.Appointments );
                }
            }
		}

        /// <summary>
        /// Places bars for each visible activity spanning more than one date. The argument's
        /// runtime type only selects appointments or holidays; the loop then reads the control's
        /// own CalendarInfo collection by index. The first covered cell starts a new element at the
        /// top of that cell's free multi-day area. Each following covered cell widens the rectangle
        /// by its width and reserves the same height. The element is committed on the end date, at
        /// a compressed weekend split, or after the row's last cell.
        /// </summary>
        private void AddMultiDayActivityUIElements( SubObjectsCollectionBase activities )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            // Horizontal padding. Every committed rectangle is shrunk by this amount on each side
            // through Inflate with a negative width.
            int defaultPadding = monthViewSingle.GetDefaultPaddingConst();

            // A collection of any other type is ignored and nothing is placed.
            if ( activities.GetType() != typeof( AppointmentsCollection ) && activities.GetType() != typeof( HolidaysCollection ) )
            {
                return;
            }

            // No children means AddDayUIElements created no day cells, so there is nothing to
            // attach bars to.
            if ( this.ChildElements.Count < 1 )
                return;

            bool activityIsAppointment = false;
            if ( activities.GetType() == typeof( AppointmentsCollection ) )
                activityIsAppointment = true;

            if ( activityIsAppointment )
                activities = monthViewSingle.CalendarInfo.Appointments;
            else
                activities = monthViewSingle.CalendarInfo.Holidays;

            // When weekends are compressed, Saturday and Sunday share one column stacked top and
            // bottom, so a bar cannot run straight through them; those cells are handled
            // separately below.
            bool compressWeekends = ( monthViewSingle.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed );

            // The first and last day cells give the date range of this row. The same variable is
            // reused for the last cell.
            DayUIElement firstDay = this.GetFirstDayUIElement();
            DateTime firstDate = monthViewSingle.RemoveTime( firstDay.Date );
            firstDay = this.GetLastDayUIElement();
            DateTime lastDate = monthViewSingle.RemoveTime( firstDay.Date );

            // Skips the whole pass when nothing visible falls between the row's first and last
            // dates.
            if ( !monthViewSingle.CalendarInfo.DoesDateRangeHaveVisibleActivity( firstDate, lastDate ) )
                return;

            // Loop state carried across the cells of one activity: element is the bar being built
            // and activityRect its growing bounds. lookingForMultidayActivity starts true and is
            // never set back, so once a Saturday overflow clears it, every later covered Sunday in
            // this call gets only an indicator.
            UIElement element = null;
            Rectangle activityRect = new Rectangle();
            DateTime multiDaySimilarUIElementReferenceDate = new DateTime();
            bool lookingForMultidayActivity = true;
            for ( int i = 0; i < activities.Count; i++ )
            {
                DateTime multiDayStartDate;
                DateTime multiDayEndDate;
                if ( activityIsAppointment )
                {
                    Appointment appt = monthViewSingle.CalendarInfo.Appointments[i];

                    if ( !appt.Visible )
                    {
                        continue;
                    }

                    multiDayStartDate = monthViewSingle.RemoveTime( appt.StartDateTime );
                    multiDayEndDate = monthViewSingle.RemoveTime( appt.EndDateTime );
                    // An appointment ending exactly at midnight does not occupy its end date.
                    // Monday 00:00 to Wednesday 00:00 becomes Monday to Tuesday and covers two
                    // cells. Monday 00:00 to Tuesday 00:00 becomes Monday to Monday and is then
                    // skipped as a single-day activity. The inequality test keeps a same-date
                    // appointment from moving its end before its start.
                    if ( appt.EndDateTime == appt.EndDateTime.Date )
                    {
                        if ( multiDayStartDate != multiDayEndDate )
                        {
                            multiDayEndDate = multiDayEndDate.AddDays( -1 );
                        }
                    }
                }
                else
                {
                    Holiday holiday = monthViewSingle.CalendarInfo.Holidays[i];
                    if ( !holiday.Visible )
                    {
                        continue;
                    }
                    multiDayStartDate = monthViewSingle.RemoveTime( holiday.StartDate );
                    multiDayEndDate = monthViewSingle.RemoveTime( holiday.EndDate );
                }

                // Single-date activities are not drawn as bars here; only spans of two or more
                // dates continue.
                if ( multiDayStartDate == multiDayEndDate )
                    continue;

                int daySpan = multiDayEndDate.Subtract( multiDayStartDate ).Days;
                // Count is read again on each pass because bars and indicators are appended to
                // ChildElements during the loop. Those are not DayUIElements, so the type test
                // skips them.
                for ( int x = 0; x <= this.ChildElements.Count - 1; x++ )
                {
                    if ( this.ChildElements[x] is DayUIElement )
                    {
                        DayUIElement dayUIElement = (DayUIElement)this.ChildElements[x];
                        DateTime currentDate = monthViewSingle.RemoveTime( dayUIElement.Date );

                        // Once lookingForMultidayActivity is false, Sunday cells receive no bar. A
                        // covered Sunday only gets an indicator, and any Sunday is skipped.
                        if ( !lookingForMultidayActivity )
                        {
                            if ( dayUIElement.Date.DayOfWeek == System.DayOfWeek.Sunday )
                            {
                                if ( currentDate >= multiDayStartDate && currentDate <= multiDayEndDate )
                                    AddMoreActivityUIElement( dayUIElement );
                                continue;
                            }
                        }

                        // Only cells whose date, without time, lies within the activity's adjusted
                        // start and end take part.
                        if ( currentDate >= multiDayStartDate && currentDate <= multiDayEndDate )
                        {
                            // Compressed weekend cell. Saturday takes the top half of its column
                            // and Sunday the bottom half, so each is handled on its own.
                            if ( compressWeekends && monthViewSingle.IsWeekendDay( dayUIElement.Date ) )
                            {
                                if ( dayUIElement.Date.DayOfWeek == System.DayOfWeek.Saturday )
                                {
                                    // The pending bar's bottom edge reaches into the Saturday
                                    // cell's bottom padding, so it sits lower than this
                                    // half-height cell allows. If a bar is pending and its height
                                    // still fits Saturday's free area, the bar so far is
                                    // committed. A fresh bar then starts at the top of Saturday's
                                    // free area, flagged as starting or ending only when Saturday
                                    // is the start or end date.
                                    if ( activityRect.Bottom > dayUIElement.Rect.Bottom - defaultPadding )
                                    {
                                        if ( activityRect.Height < dayUIElement.MultiDayActivityArea.Height && element != null )
                                        {
                                            activityRect.Inflate( defaultPadding * -1, 0 );
                                            element.Rect = activityRect;
                                            this.ChildElements.Add( element );
                                            multiDaySimilarUIElementReferenceDate = new DateTime();
                                            element = null;

                                            bool eventHasStartDate = false;
                                            if ( currentDate == multiDayStartDate )
                                                eventHasStartDate = true;

                                            bool eventHasEndDate = false;
                                            if ( currentDate == multiDayEndDate )
                                                eventHasEndDate = true;
                                            int activityHeight = 0;
                                            if ( activityIsAppointment )
                                            {
                                                Appointment appt = monthViewSingle.CalendarInfo.Appointments[i];
                                                element = new MultiDayAppointmentUIElement( this, appt, eventHasStartDate, eventHasEndDate );
                                                activityHeight = monthViewSingle.GetAppointmentRectHeight( appt );
                                            }
                                            else
                                            {
                                                Holiday holiday = monthViewSingle.CalendarInfo.Holidays[i];
                                                element = new MultiDayHolidayUIElement( this, holiday, eventHasStartDate, eventHasEndDate );
                                                activityHeight = monthViewSingle.GetHolidayRectHeight( holiday );
                                            }
                                            activityRect = new Rectangle( dayUIElement.MultiDayActivityArea.Left, dayUIElement.MultiDayActivityArea.Top, dayUIElement.MultiDayActivityArea.Width, activityHeight );
                                            dayUIElement.DecreaseMultiDayActivityAreaHeight( activityHeight + monthViewSingle.GetInterActivityPaddingConst() );
                                            activityRect.Inflate( defaultPadding * -1, 0 );
                                            element.Rect = activityRect;
                                            this.ChildElements.Add( element );
                                            element = null;
                                            continue;
                                        }
                                    }

                                    // With a pending bar taller than Saturday's remaining free
                                    // area, the bar so far is committed and Saturday gets an
                                    // indicator. lookingForMultidayActivity is then switched off
                                    // for the rest of the call.
                                    if ( activityRect.Height > dayUIElement.MultiDayActivityArea.Height )
                                    {
                                        if ( element != null )
                                        {
                                            activityRect.Inflate( defaultPadding * -1, 0 );
                                            element.Rect = activityRect;
                                            this.ChildElements.Add( element );
                                            multiDaySimilarUIElementReferenceDate = new DateTime();
                                            element = null;
                                            lookingForMultidayActivity = false;
                                            AddMoreActivityUIElement( dayUIElement );
                                        }
                                    }
                                    else if ( element != null )
                                    {
                                        // The pending bar fits, so it is widened across Saturday's
                                        // column and flagged as ending if Saturday is the end
                                        // date. It is committed here in either case, so it never
                                        // extends beyond the Saturday cell.
                                        activityRect = new Rectangle( activityRect.Left, activityRect.Top, activityRect.Width + dayUIElement.RectInsideBorders.Width, activityRect.Height );
                                        dayUIElement.DecreaseMultiDayActivityAreaHeight( activityRect.Height + monthViewSingle.GetInterActivityPaddingConst() );
                                        if ( currentDate == multiDayEndDate )
                                        {
                                            if ( activityIsAppointment )
                                            {
                                                MultiDayAppointmentUIElement multidaySimilarUIElement = (MultiDayAppointmentUIElement)element;
                                                multidaySimilarUIElement.HasEndDate = true;
                                            }
                                            else
                                            {
                                                MultiDayHolidayUIElement multidaySimilarUIElement = (MultiDayHolidayUIElement)element;
                                                multidaySimilarUIElement.HasEndDate = true;
                                            }
                                        }
                                        activityRect.Inflate( defaultPadding * -1, 0 );
                                        element.Rect = activityRect;
                                        this.ChildElements.Add( element );
                                        multiDaySimilarUIElementReferenceDate = new DateTime();
                                        element = null;
                                    }
                                    else
                                    {
                                        // No pending bar, so Saturday starts a bar of its own that
                                        // is never flagged as ending. The bar is placed if it fits
                                        // Saturday's free area; otherwise Saturday gets an
                                        // indicator and lookingForMultidayActivity is switched
                                        // off.
                                        bool eventHasStartDate = false;
                                        if ( currentDate == multiDayStartDate )
                                            eventHasStartDate = true;

                                        int activityHeight = 0;
                                        if ( activityIsAppointment )
                                        {
                                            Appointment appt = monthViewSingle.CalendarInfo.Appointments[i];
                                            element = new MultiDayAppointmentUIElement( this, appt, eventHasStartDate, false );
                                            activityHeight = monthViewSingle.GetAppointmentRectHeight( appt );
                                        }
                                        else
                                        {
                                            Holiday holiday = monthViewSingle.CalendarInfo.Holidays[i];
                                            element = new MultiDayHolidayUIElement( this, holiday, eventHasStartDate, false );
                                            activityHeight = monthViewSingle.GetHolidayRectHeight( holiday );
                                        }
                                        if ( activityHeight > dayUIElement.MultiDayActivityArea.Height )
                                        {
                                            lookingForMultidayActivity = false;
                                            AddMoreActivityUIElement( dayUIElement );
                                        }
                                        else
                                        {
                                            activityRect = new Rectangle( dayUIElement.MultiDayActivityArea.Left, dayUIElement.MultiDayActivityArea.Top, dayUIElement.MultiDayActivityArea.Width, activityHeight );
                                            dayUIElement.DecreaseMultiDayActivityAreaHeight( activityHeight + monthViewSingle.GetInterActivityPaddingConst() );
                                            activityRect.Inflate( defaultPadding * -1, 0 );
                                            element.Rect = activityRect;
                                            this.ChildElements.Add( element );
                                            element = null;
                                        }
                                    }
                                }
                                else
                                {
                                    // Any compressed weekend cell other than Saturday gets a
                                    // separate one-cell bar, flagged as starting or ending when
                                    // this is the start or end date. The bar goes into the cell's
                                    // free area when it fits; otherwise the cell gets an
                                    // indicator.
                                    bool eventHasStartDate = false;
                                    if ( currentDate == multiDayStartDate )
                                        eventHasStartDate = true;
                                    bool eventHasEndDate = false;
                                    if ( currentDate == multiDayEndDate )
                                        eventHasEndDate = true;

                                    int activityHeight = 0;
                                    if ( activityIsAppointment )
                                    {
                                        Appointment appt = monthViewSingle.CalendarInfo.Appointments[i];
                                        element = new MultiDayAppointmentUIElement( this, appt, eventHasStartDate, eventHasEndDate );
                                        activityHeight = monthViewSingle.GetAppointmentRectHeight( appt );
                                    }
                                    else
                                    {
                                        Holiday holiday = monthViewSingle.CalendarInfo.Holidays[i];
                                        element = new MultiDayHolidayUIElement( this, holiday, eventHasStartDate, eventHasEndDate );
                                        activityHeight = monthViewSingle.GetHolidayRectHeight( holiday );
                                    }
                                    if ( activityHeight > dayUIElement.MultiDayActivityArea.Height )
                                    {
                                        AddMoreActivityUIElement( dayUIElement );
                                    }
                                    else
                                    {
                                        activityRect = new Rectangle( dayUIElement.MultiDayActivityArea.Left, dayUIElement.MultiDayActivityArea.Top, dayUIElement.MultiDayActivityArea.Width, activityHeight );
                                        dayUIElement.DecreaseMultiDayActivityAreaHeight( activityHeight + monthViewSingle.GetInterActivityPaddingConst() );
                                        activityRect.Inflate( defaultPadding * -1, 0 );
                                        element.Rect = activityRect;
                                        this.ChildElements.Add( element );
                                        element = null;
                                    }
                                }
                            }
                            else if ( element == null )
                            {
                                // First covered cell on a normal day, so a new pending bar starts.
                                // An appointment element takes both its start and end flags from
                                // this cell's date. A holiday element is created with only its
                                // start flag; its end flag is set later, when the end-date cell is
                                // reached.
                                bool eventHasStartDate = false;
                                if ( currentDate == multiDayStartDate )
                                    eventHasStartDate = true;
                                bool eventHasEndDate = false;
                                if ( currentDate == multiDayEndDate )
                                    eventHasEndDate = true;

                                int activityHeight = 0;
                                if ( activityIsAppointment )
                                {
                                    Appointment appt = monthViewSingle.CalendarInfo.Appointments[i];
                                    activityHeight = monthViewSingle.GetAppointmentRectHeight( appt );
                                    // If the bar is taller than this cell's free area, every day
                                    // cell in the activity's date range gets an indicator. The
                                    // walk over cells then stops for this activity, and no space
                                    // is reserved in any cell.
                                    if ( activityHeight > dayUIElement.MultiDayActivityArea.Height )
                                    {
                                        ShowMoreActivityIndicatorForDayUIElements( appt );
                                        break;
                                    }

                                    element = new MultiDayAppointmentUIElement( this, appt, eventHasStartDate, eventHasEndDate );
                                }
                                else
                                {
                                    Holiday holiday = monthViewSingle.CalendarInfo.Holidays[i];
                                    activityHeight = monthViewSingle.GetHolidayRectHeight( holiday );
                                    if ( activityHeight > dayUIElement.MultiDayActivityArea.Height )
                                    {
                                        ShowMoreActivityIndicatorForDayUIElements( holiday );
                                        break;
                                    }

                                    element = new MultiDayHolidayUIElement( this, holiday, eventHasStartDate, false );
                                }
                                // The rectangle starts at the top-left of the cell's free
                                // multi-day area and spans its width. That area is then reduced by
                                // the bar height plus the inter-activity gap, so the next bar
                                // stacks below. Example: with free height 60, bar height 16 and
                                // gap 2, the next bar sees 42.
                                activityRect = new Rectangle( dayUIElement.MultiDayActivityArea.Left, dayUIElement.MultiDayActivityArea.Top, dayUIElement.MultiDayActivityArea.Width, activityHeight );
                                dayUIElement.DecreaseMultiDayActivityAreaHeight( activityHeight + monthViewSingle.GetInterActivityPaddingConst() );
                                multiDaySimilarUIElementReferenceDate = dayUIElement.Date;
                            }
                            else
                            {
                                // Following covered cell: the bar grows by the cell's inner width
                                // and the cell reserves the bar's height plus the gap. On the
                                // activity's end date the bar is flagged as ending and committed;
                                // otherwise it stays pending for the next cell.
                                activityRect = new Rectangle( activityRect.Left, activityRect.Top, activityRect.Width + dayUIElement.RectInsideBorders.Width, activityRect.Height );
                                dayUIElement.DecreaseMultiDayActivityAreaHeight( activityRect.Height + monthViewSingle.GetInterActivityPaddingConst() );
                                if ( currentDate == multiDayEndDate )
                                {
                                    if ( activityIsAppointment )
                                    {
                                        MultiDayAppointmentUIElement multidaySimilarUIElement = (MultiDayAppointmentUIElement)element;
                                        multidaySimilarUIElement.HasEndDate = true;
                                    }
                                    else
                                    {
                                        MultiDayHolidayUIElement multidaySimilarUIElement = (MultiDayHolidayUIElement)element;
                                        multidaySimilarUIElement.HasEndDate = true;
                                    }

                                    activityRect.Inflate( defaultPadding * -1, 0 );
                                    element.Rect = activityRect;
                                    this.ChildElements.Add( element );
                                    element = null;
                                }
                            }
                        }
                    }

                }

                if ( element != null )
                {
                    // Add the element even though it has no last day in this week to complete it.
                    activityRect.Inflate( defaultPadding * -1, 0 );
                    element.Rect = activityRect;
                    this.ChildElements.Add( element );
                    multiDaySimilarUIElementReferenceDate = new DateTime();
                    element = null;
                }

                element = null;
            }
        }

        /// <summary>
        /// Creates one day cell per visible header column, left to right from
        /// firstVisibleDayInWeek, reusing cells from the previous layout. Each placed cell advances
        /// the date with GetNextVisibleDay, so a compressed weekend column can consume two dates.
        /// </summary>
        private void AddDayUIElements( UIElementsCollection oldElements )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            

            int numberOfVisibleDays = monthViewSingle.GetNumberOfVisibleHeaders();

            // With zero visible columns no cells are created, which also leaves
            // AddMultiDayActivityUIElements with nothing to do.
            if ( numberOfVisibleDays < 1 )
                return;

            bool compressWeekends = ( monthViewSingle.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed );
            DateTime currentDate = this.firstVisibleDayInWeek;
            int dayHeight;
            int dayTop = this.RectInsideBorders.Top;
            int dayLeft = this.RectInsideBorders.Left;
            Rectangle rect;

            // Integer width per column. Multiplying and then dividing by ten gives the same result
            // as plain integer division. Example: 703 pixels over 7 columns gives 7030 / 7 = 1004,
            // then 100.
            int dayWidth = ( this.RectInsideBorders.Width * 10 / numberOfVisibleDays )/10;
			
			for ( int i = 0; i < numberOfVisibleDays; i++ )
            {
                // The last column takes whatever width remains, so the columns exactly fill the
                // row. In the example above it gets 703 - 600 = 103.
                if ( i == numberOfVisibleDays - 1 )
                    dayWidth = this.RectInsideBorders.Width - ( dayWidth * ( numberOfVisibleDays - 1 ) );

                // In compressed mode a weekend column holds two stacked cells, each about half the
                // row height.
                if ( compressWeekends && monthViewSingle.IsWeekendDay( currentDate ) )
                {
                    dayHeight = this.RectInsideBorders.Height /2;

					// Saturday fills the top half. The date then advances so that the same column
					// can also place the following Sunday.
					if ( currentDate.DayOfWeek == System.DayOfWeek.Saturday )
					{
						dayTop = RectInsideBorders.Top;
						rect = new Rectangle( dayLeft, dayTop, dayWidth, dayHeight );
						CreateDayUIElement( oldElements, rect, i, currentDate );
                        currentDate = monthViewSingle.GetNextVisibleDay( currentDate );
					}

                    // Sunday takes the bottom half, and with an odd height it absorbs the spare
                    // pixel. For a height of 101, Saturday gets 50 and Sunday gets 51, starting 50
                    // pixels down. A column whose date is a Sunday with no Saturday before it
                    // fills only the bottom half.
                    if ( currentDate.DayOfWeek == System.DayOfWeek.Sunday )
					{
						dayTop = RectInsideBorders.Top + dayHeight;

						if ( dayHeight * 2 < RectInsideBorders.Height )
							dayHeight = RectInsideBorders.Height - dayHeight;

						rect = new Rectangle( dayLeft, dayTop, dayWidth, dayHeight );
                        CreateDayUIElement( oldElements, rect, i, currentDate );
                        currentDate = monthViewSingle.GetNextVisibleDay( currentDate );
					}
                }
                else
                {
                    dayHeight = this.RectInsideBorders.Height;
					dayTop = RectInsideBorders.Top;
					
					rect = new Rectangle( dayLeft, dayTop, dayWidth, dayHeight );
                    CreateDayUIElement( oldElements, rect, i, currentDate );
					currentDate = monthViewSingle.GetNextVisibleDay( currentDate );
                }

                // dayLeft advances once per column, including a compressed weekend column that
                // holds two cells.
                dayLeft += dayWidth;
            }
        }
        /// <summary>
        /// Scans backward and returns the last day cell, passing over the bars and indicators
        /// appended after the cells. Returns null if there are none.
        /// </summary>
        private DayUIElement GetLastDayUIElement()
        {
            for ( int i = this.ChildElements.Count- 1; i >= 0; i-- )
            {
                if ( this.ChildElements[i] is DayUIElement )
                    return (DayUIElement)this.ChildElements[i];
            }
            return null;
        }
        /// <summary>
        /// Forward scan that returns the first day cell, or null when no day cell exists.
        /// </summary>
        private DayUIElement GetFirstDayUIElement()
        {
            for ( int i = 0; i < this.ChildElements.Count; i++ )
            {
                if ( this.ChildElements[i] is DayUIElement )
                    return (DayUIElement)this.ChildElements[i];
            }
            return null;
        }
        /// <summary>
        /// Reuses a DayUIElement taken from the previous child collection when one is left,
        /// resetting its position and date; otherwise it creates a new one. In both cases the cell
        /// gets the new rectangle and is appended.
        /// </summary>
        private void CreateDayUIElement( UIElementsCollection oldElements, Rectangle rect, int visiblePosition, DateTime date )
		{
			DayUIElement day = (DayUIElement)UIElement.ExtractExistingElement( oldElements, typeof(DayUIElement), true );

			if ( null == day )
			{
				day = new DayUIElement( this, visiblePosition, date );
			}
			else
			{
				day.InitDate( visiblePosition, date );
			}

			day.Rect = rect;
            this.ChildElements.Add( day );
		}

		/// <summary>
		/// Points this row at another position and first day when the element is reused. The cached
		/// Week is dropped only if the first day changes, so the next read of Week looks it up
		/// again.
		/// </summary>
		internal void InitElement( int visiblePosition, DateTime firstVisibleDayInWeek )
		{
             if ( week != null && this.firstVisibleDayInWeek != firstVisibleDayInWeek )
                week = null;

            this.visiblePosition = visiblePosition;
            this.firstVisibleDayInWeek = firstVisibleDayInWeek;
		}

        /// <summary>
        /// Adds at most one indicator per date. An existing indicator for the same date, compared
        /// without time, blocks a second one. The cell is flagged so it knows an indicator is
        /// shown.
        /// </summary>
        internal void AddMoreActivityUIElement( DayUIElement dayUIElement )
        {
            if ( !HasMoreActivityUIElement( dayUIElement ) )
            {
                MoreActivityIndicatorUIElement moreActivityUIElement = new MoreActivityIndicatorUIElement( this, dayUIElement.Date );
                this.ChildElements.Add( moreActivityUIElement );
                dayUIElement.MoreActivityIndicatorVisible = true;
            }
        }

        /// <summary>
        /// Removes the first indicator whose date matches the cell's date, ignoring time, and
        /// clears the cell's flag. Does nothing when no indicator matches.
        /// </summary>
        private void RemoveMoreActivityUIElement( DayUIElement dayUIElement )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            for ( int i = 0; i < this.ChildElements.Count; i++ )
            {
                if ( this.ChildElements[i] is MoreActivityIndicatorUIElement )
                {
                    MoreActivityIndicatorUIElement multidaySimilarUIElement = (MoreActivityIndicatorUIElement)this.ChildElements[i];
                    if ( monthViewSingle.RemoveTime( dayUIElement.Date ) == monthViewSingle.RemoveTime( multidaySimilarUIElement.Date ) )
                    {
                        this.ChildElements.RemoveAt( i );
                        dayUIElement.MoreActivityIndicatorVisible = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of all children, so its cost grows with the number of bars and indicators
        /// already placed.
        /// </summary>
        private bool HasMoreActivityUIElement( DayUIElement dayUI )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            for ( int i = 0; i < this.ChildElements.Count; i++ )
            {
                if ( this.ChildElements[i] is MoreActivityIndicatorUIElement )
                {
                    MoreActivityIndicatorUIElement multidaySimilarUIElement = (MoreActivityIndicatorUIElement)this.ChildElements[i];
                    if ( monthViewSingle.RemoveTime( multidaySimilarUIElement.Date ) == monthViewSingle.RemoveTime( dayUI.Date ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Used when an appointment's bar cannot fit its first cell. The range is the appointment's
        /// start and end dates with time removed.
        /// </summary>
        private void ShowMoreActivityIndicatorForDayUIElements( Appointment appointment )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            DateTime startDate = monthViewSingle.RemoveTime( appointment.StartDateTime );
            DateTime endDate = monthViewSingle.RemoveTime( appointment.EndDateTime );
            ShowMoreActivityIndicatorForDayUIElements( startDate, endDate );
        }

        private void ShowMoreActivityIndicatorForDayUIElements( Holiday holiday )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
            DateTime startDate = monthViewSingle.RemoveTime( holiday.StartDate );
            DateTime endDate = monthViewSingle.RemoveTime( holiday.EndDate );
            ShowMoreActivityIndicatorForDayUIElements( startDate, endDate );
        }

        /// <summary>
        /// Marks every day cell in this row whose date falls within startDate to endDate inclusive.
        /// Only this row's cells are examined, so the range is effectively clipped to the week.
        /// </summary>
        private void ShowMoreActivityIndicatorForDayUIElements( DateTime startDate, DateTime endDate )
        {
            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;

            for ( int i = 0; i < this.ChildElements.Count; i++ )
            {
                if ( this.ChildElements[i] is DayUIElement )
                {
                    DayUIElement dayUIElement = (DayUIElement)this.ChildElements[i];
                    if ( monthViewSingle.RemoveTime( dayUIElement.Date ) >= startDate && monthViewSingle.RemoveTime( dayUIElement.Date ) <= endDate )
                    {
                        dayUIElement.MoreActivityIndicatorVisible = true;
                        AddMoreActivityUIElement( dayUIElement );
                    }
                }
            }
        }

        /// <summary>
        /// Walks the day cells in order and returns at the first cell that has visible activity and
        /// is covered by a multi-day holiday or appointment. Within that cell the first matching
        /// holiday and the first matching appointment are taken. When both match, both minimum
        /// dates equal the cell date, so the strict comparison returns the holiday. The appointment
        /// wins only when no holiday matched and holidayMinDate keeps its far-future starting
        /// value. Returns null if no cell qualifies.
        /// </summary>
        private Object GetEarliestVisibleMultidayActivityInThisWeek( )
        {
            DateTime appointmentMinDate = new DateTime( 9999, 12, 31 );
            DateTime holidayMinDate = new DateTime( 9999, 12, 31 );
            object appointmentDate = null;
            object holidayDate = null;

            UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;

            foreach ( UIElement element in this.ChildElements )
            {
                if ( element is DayUIElement )
                {
                    DayUIElement dayElement = (DayUIElement)element;
                    // Cheaper per-day check first, so the holiday and appointment collections are
                    // scanned only for days with something visible.
                    if ( monthViewSingle.CalendarInfo.DoesDateRangeHaveVisibleActivity( dayElement.Date ) == true )
                    {
                        foreach ( Holiday holiday in monthViewSingle.CalendarInfo.Holidays )
                        {
                            if ( monthViewSingle.IsMultiDayHoliday( holiday ) )
                            {
                                if ( monthViewSingle.RemoveTime( dayElement.Date ) >= monthViewSingle.RemoveTime( holiday.StartDate ) && monthViewSingle.RemoveTime( dayElement.Date ) <= monthViewSingle.RemoveTime( holiday.EndDate ) )
                                {
                                    holidayMinDate = dayElement.Date;
                                    holidayDate = holiday;
                                    break;
                                }
                            }
                        }

                        foreach ( Appointment appt in monthViewSingle.CalendarInfo.Appointments )
                        {
                            if ( monthViewSingle.IsMultiDayAppointment( appt ) )
                            {
                                if ( monthViewSingle.RemoveTime( dayElement.Date ) >= monthViewSingle.RemoveTime( appt.StartDateTime ) && monthViewSingle.RemoveTime( dayElement.Date ) <= monthViewSingle.RemoveTime( appt.EndDateTime ) )
                                {
                                    appointmentMinDate = dayElement.Date;
                                    appointmentDate = appt;
                                    break;
                                }
                            }
                        }
                        if ( appointmentDate != null || holidayDate != null )
                        {
                            if ( appointmentMinDate < holidayMinDate )
                            {
                                return appointmentDate;
                            }
                            return holidayDate;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True only for dashed, dotted or solid day borders; any other resolved border style gives
        /// false.
        /// </summary>
        internal bool CanMergeAdjacentBorders()
        {
            UltraMonthViewSingle mv = (UltraMonthViewSingle)this.Control;
            UIElementBorderStyle days = mv.GetResolvedBorderStyleDay();
            if ( days == UIElementBorderStyle.Dashed || 
				 days == UIElementBorderStyle.Dotted || 
				 days == UIElementBorderStyle.Solid )
                return true;

            return false;
        }
        #endregion // end Methods
    }
}
