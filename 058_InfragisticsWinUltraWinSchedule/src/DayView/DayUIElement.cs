/*
 * Lays out one day column of the day view beneath its header. It stacks one time-slot child per
 * visible slot at TimeSlotHeight intervals, then places appointment children over them.
 * Appointments that overlap in time share the width as side-by-side columns. ApptHelper records
 * each appointment's first and last slot and its column, and TimeSlotHelper records which
 * appointments occupy each column of a slot. Columns are assigned greedily, then the column counts
 * are spread across overlapping appointments until stable, and widths are divided among them. The
 * day's date lives in PrimaryContext; appearance comes from the calendar look, and back colour and
 * image are drawn only when resolved.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Diagnostics;


namespace Infragistics.Win.UltraWinSchedule.DayView
{
	#region DayUIElement

	/// <summary>
	/// Represents the element that visually depicts a day drawn under a day header within the day view control.
	/// </summary>
	public class DayUIElement : UIElement
	{
        #region Constructors

        /// <summary>
        /// The date is stored as PrimaryContext. Date, VisibleDay and CreateAppointmentElements
        /// read it back as a DateTime.
        /// </summary>
        public DayUIElement( UIElement parent, bool isFirstVisibleDay, DateTime date )
            : base( parent )
        {
            this.isFirstVisibleDay = isFirstVisibleDay;
            this.PrimaryContext = date;
        }

        #endregion Constructors

        #region InternalConstants

        /// <summary>
        /// Upper bound on side-by-side appointment columns per time slot. This is the size of each
        /// TimeSlotHelper array, and FirstFreeColumn returns -1 once all are taken.
        /// </summary>
        internal static readonly int MAX_TIME_SLOT_COLUMNS  = 64;
        /// <summary>
        /// Pixel gap left to the right of every appointment except those in the last column.
        /// </summary>
        internal static readonly int INTER_APPT_SPACING     = 4;

        #endregion InternalConstants

        #region Draw Methods

        #region DrawImageBackground

        /// <summary>
        /// Draws the image background of this element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
            // Only draw the image background if the Image has been resolved.
            //
            AppearancePropFlags imgProps = AppearancePropFlags.Image;
            AppearanceData imgAppData    = new AppearanceData( );
            this.InitAppearance( ref imgAppData, ref imgProps );
            // Resolving clears a flag once its property is found, so zero means an image was
            // resolved and the base draws it. Otherwise nothing is drawn.
            if ( 0 == imgProps )
                base.DrawImageBackground( ref drawParams );
        }

        #endregion DrawImageBackground

        #region DrawBackColor

        /// <summary>
        /// Draws the back color portion of the element
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
            // Only draw the back color if the BackColor has been resolved.
            //
            AppearancePropFlags backProps = AppearancePropFlags.BackColor;
            AppearanceData backAppData    = new AppearanceData( );
            this.InitAppearance( ref backAppData, ref backProps );
            // Same rule as the image background: the base back colour is painted only when
            // InitAppearance resolved a back colour.
            if ( 0 == backProps )
                base.DrawBackColor( ref drawParams );
        }

        #endregion DrawBackColor

        #region DrawBorders

        /// <summary>
        /// Draws the borders of this element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            // We don't want to have the borders painted over the time slot/appt. bar
            return;
        }

        #endregion DrawBorders

        #region DrawForeground

        /// <summary>
        /// Draws foreground portion of the element.
        /// </summary>
        /// <param name="drawParams">Parameters that can help drawing the element.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // no foreground. the time slot elements are the children and they
            // draw themselves. keep this meth overloaded so that the ancestor classes
            // are not allowed the chance to draw.
        }

        #endregion DrawForeground

        #endregion Draw Methods

        #region Position Methods

        #region InitAppearance

        /// <summary>
        /// Initializes an appearance object based on its defined attributes and the attributes of its parents.
        /// </summary>
        /// <param name="appearance">Appearance object to be updated with new appearance.</param>
        /// <param name="requestedProps">Flags indicating which properties need to be resolved.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The day is treated as active when its date equals the calendar's active day.
            // Alternate-month shading follows IsMonthAlternate for this date.
            this.DayView.CalendarLook.ResolveDayAppearance( this.Date, ref appearance, ref requestedProps, false,
                this.DayView.CalendarInfo.ActiveDay.Date.Date == this.Date.Date, false,
                UltraScheduleControlBase.IsMonthAlternate( this.Date ),
                this.DayView.CalendarInfo, false );

            base.InitAppearance( ref appearance, ref requestedProps );
        }

        #endregion InitAppearance
        
        #region PositionChildElements

        /// <summary>
        /// Computes part of the element's appearance and bounding rectangle (normally by calling its PositionChildElements or PositionSelf methods). This is done before the control draws the element.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The previous children are kept so time-slot and appointment elements can be reused;
            // the collection restarts empty.
            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection     = null;

            // Time slots are added before appointments, so appointment elements follow them in the
            // child list.
            this.CreateTimeSlotElements( oldElements );

            this.CreateAppointmentElements( oldElements );
        }

        #region CreateTimeSlotElements

        /// <summary>
		/// Creates the child time slot elements, one for each visible time slot on the day. Called by PositionChild elements.
		/// </summary>
		/// <param name="oldElements">The collection of child was created during the last position phase.</param>
		private void CreateTimeSlotElements(UIElementsCollection oldElements)
		{
			// The absolute slot index starts at the first visible slot, while i counts positions
			// from the top of the element.
			int actualTimeSlotIndex = this.DayView.FirstVisibleTimeSlotIndex;

			for ( int i = 0; i < this.DayView.TotalVisibleTimeSlots; i++ )
			{
                TimeSlotUIElement timeSlotElem1 = (TimeSlotUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TimeSlotUIElement ), true );
                // A fresh element is always created while selecting time slots or dragging
                // appointments, even when an old one could be reused.
                if ( null == timeSlotElem1 || this.DayView.IsStateActive( UltraDayViewState.SelectingTimeSlots ) 
				    || this.DayView.IsStateActive( UltraDayViewState.DraggingAppointments )
				    )
				{
					timeSlotElem1 = new TimeSlotUIElement( this, actualTimeSlotIndex, i == 0, this.IsFirstVisibleDay );
				}
				else
				{
					timeSlotElem1.TimeSlotIndex = actualTimeSlotIndex;
					timeSlotElem1.IsFirstTimeSlot = i == 0;
					timeSlotElem1.InFirstVisibleDay = this.IsFirstVisibleDay;
				}

				// the first element is at the top of DayUIElement. After that they are calculated
				// by the fixed height beginning at zero of DayUIElement.
				Rectangle rangeToUse = this.RectInsideBorders;
				// Each slot is one TimeSlotHeight below the previous one. With a height of 20,
				// position i=3 starts 60 pixels below the top.
				rangeToUse.Y        += ( i * this.DayView.TimeSlotHeight );
				rangeToUse.Height    = this.DayView.TimeSlotHeight;
				timeSlotElem1.Rect  = rangeToUse;
                
                this.ChildElements.Add(timeSlotElem1);

				// increment for the tracking variable for time slots
				actualTimeSlotIndex++;
			}
		}

        #endregion CreateTimeSlotElements

		#region CreateAppointmentElements
		private void CreateAppointmentElements( UIElementsCollection oldElements )
		{
			// Get the appts for the currently visible time range.
            System.DateTime start = UltraCalendarInfo.ForceEarliestTimeOfDay((DateTime)this.PrimaryContext);
            System.DateTime end = UltraCalendarInfo.ForceLatestTimeOfDay((DateTime)this.PrimaryContext);
            UltraCalendarInfo calInfo = this.DayView.CalendarInfo;
            AppointmentsSubsetCollection apptsInRange = calInfo.GetAppointmentsInRange(start, end);

			int	apptCount = 0;
			// Sized for every appointment in range, but only the first apptCount entries are
			// filled. The loops below stop at apptCount.
			ApptHelper[] apptHelpers = new ApptHelper[ apptsInRange.Count ];
			
			foreach ( Appointment curAppt in apptsInRange )
			{
				// Hidden appointments and those that belong in the all-day event area get no
				// helper and no element here.
				if (curAppt.Visible && ! this.DayView.DisplayAppointmentInAllDayEventArea(curAppt))
				{
					apptHelpers[ apptCount ] = new ApptHelper( this.DayView, curAppt, ( DateTime ) this.PrimaryContext );
				
					apptCount++;
				}
			}
			apptsInRange.Dispose();

			// Count up the number of appointments happening during each TimeSlot.
			TimeSlotHelper[] timeSlotHelpers = new TimeSlotHelper[ this.DayView.TimeSlots.Count ];
			for ( int i = 0; i < this.DayView.TimeSlots.Count; i++ )
			{
				timeSlotHelpers[ i ] = new TimeSlotHelper();
			}

			for ( int i = 0; i < apptCount; i++ )
			{
				ApptHelper curApptHelper = apptHelpers[ i ];

				// Each appointment takes the highest first-free column among the slots it spans.
				// For example, if slot 4 has column 0 taken and slot 5 has columns 0 and 1 taken,
				// an appointment spanning slots 4–5 gets column 2.
				int freeColumn = 0;
				for ( int j = curApptHelper.StartingTimeSlot; j <= curApptHelper.EndingTimeSlot; j++ )
				{
					if ( freeColumn < timeSlotHelpers[ j ].FirstFreeColumn )
						freeColumn = timeSlotHelpers[ j ].FirstFreeColumn;
				}
				for ( int j = curApptHelper.StartingTimeSlot; j <= curApptHelper.EndingTimeSlot; j++ )
				{
					timeSlotHelpers[ j ].AddAppt( curApptHelper, freeColumn );
					curApptHelper.TimeSlotColumn = freeColumn;
				}
			}

			// Each appointment's column count is the largest used-column count (index + 1) among
			// its slots. A lone appointment gets 1.
			for ( int i = 0; i < apptCount; i++ )
			{
				ApptHelper curApptHelper = apptHelpers[ i ];
				
				for ( int j = curApptHelper.StartingTimeSlot; j <= curApptHelper.EndingTimeSlot; j++ )
				{
					curApptHelper.LargestColumnCount = System.Math.Max( timeSlotHelpers[ j ].MaxUsedColumn + 1, curApptHelper.LargestColumnCount );
				}
			}

			bool repeat;
			// Repeats until no appointment shares a slot with one that has a larger count. Chains
			// of overlaps then end up with the same count: if A meets B, and B meets C in a slot
			// with 3 columns, A also ends with 3.
			do
			{
				repeat = false;
				for ( int i = 0; i < apptCount; i++ )
				{
					ApptHelper curApptHelper = apptHelpers[ i ];

					for ( int j = curApptHelper.StartingTimeSlot; j <= curApptHelper.EndingTimeSlot; j++ )
					{
						TimeSlotHelper curTimeSlotHelper = timeSlotHelpers[ j ];

						int maxCol1 = curTimeSlotHelper.MaxUsedColumn + 1;
						for ( int k = 0; k < maxCol1; k++ )
						{
							ApptHelper curUsingHelper = curTimeSlotHelper.Appts[ k ];
							if ( curUsingHelper != curApptHelper && curUsingHelper != null && 
								curUsingHelper.LargestColumnCount > curApptHelper.LargestColumnCount )
							{
								repeat = true;
								curApptHelper.LargestColumnCount = curUsingHelper.LargestColumnCount;
							}
						}
					}
				}
			} while ( repeat );

			for ( int i = 0; i < apptCount; i++ )
			{
				// Only appointments with a visible slot and an assigned column get an element.
				if ( apptHelpers[ i ].IsVisible && apptHelpers[ i ].TimeSlotColumn > -1 )
				{
					AppointmentUIElement apptElem = null;
					// Always create a new appointment elements when we are resizing
					// since it can cause us to do flicker free paint of appointments that are scaled.
					//
					if ( ! this.DayView.IsStateActive( UltraDayViewState.ResizingAppointment ) )
						apptElem = (AppointmentUIElement)UIElement.ExtractExistingElement( oldElements, typeof(AppointmentUIElement), true );
						
					if ( null == apptElem )
						apptElem = new AppointmentUIElement( this, apptHelpers[ i ].Appt );
					else
						apptElem.Appointment = apptHelpers[ i ].Appt;

					Rectangle newRect = this.RectInsideBorders;
					// Appointments start to the right of the time-slot colour bar.
					newRect.X += TimeSlotUIElement.COLOR_BAR_WIDTH;
                    // The width handed to GetAppointmentColumnWidths is the inner width less the
                    // colour bar, divided into LargestColumnCount columns.
                    int[] colWidths = GetAppointmentColumnWidths(newRect.Width - TimeSlotUIElement.COLOR_BAR_WIDTH, apptHelpers[i].LargestColumnCount);
                    if (apptHelpers[i].TimeSlotColumn != 0)
					{
                        // The left edge is the sum of the widths of the columns before this one.
                        newRect.X += GetWidthOfPreviousColumns(colWidths, 
                                                              apptHelpers[i].TimeSlotColumn);
					}
					newRect.Width      = colWidths[ apptHelpers[ i ].TimeSlotColumn ];
					// The gap is taken only when there are several columns and this is not the
					// last one.
					if ( apptHelpers[ i ].LargestColumnCount > 1 && 
							apptHelpers[ i ].TimeSlotColumn != apptHelpers[ i ].LargestColumnCount - 1 )
					{
						newRect.Width -= INTER_APPT_SPACING;
					}
					// The top is measured from the first visible slot and raised 1 pixel.
					newRect.Y += ( apptHelpers[ i ].StartingTimeSlot - this.DayView.FirstVisibleTimeSlotIndex ) * this.DayView.TimeSlotHeight;
					newRect.Y -= 1;
					// The height is clipped at the last visible slot, then reduced by 1. For
					// example, with slots 10–14, last visible slot 12 and a height of 20, the
					// result is 3×20−1 = 59.
					if ( apptHelpers[ i ].EndingTimeSlot > this.DayView.LastVisibleTimeSlotIndex )
						newRect.Height = ( this.DayView.LastVisibleTimeSlotIndex - apptHelpers[ i ].StartingTimeSlot + 1 ) * this.DayView.TimeSlotHeight;
					else
						newRect.Height = ( apptHelpers[ i ].EndingTimeSlot - apptHelpers[ i ].StartingTimeSlot + 1 ) * this.DayView.TimeSlotHeight;
					newRect.Height -= 1;

					apptElem.Rect = newRect;

					this.ChildElements.Add( apptElem );

					// A selected appointment gets two highlight strips, each COLOR_BAR_WIDTH tall
					// and 1 pixel wider than the appointment. One sits just above it and one
					// starts at its bottom.
					if ( apptHelpers[ i ].Appt.Selected )
					{
						AppointmentSelectedUIElement highlightElem = 
                            (AppointmentSelectedUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AppointmentSelectedUIElement), true);
                        
						if ( null == highlightElem )
							highlightElem = new AppointmentSelectedUIElement( this, apptHelpers[ i ].Appt );
						else
							highlightElem.Appointment = apptHelpers[ i ].Appt;

						newRect = apptElem.Rect;
						// The top strip overlaps the appointment's first row by one pixel, because
						// it is raised by one less than its own height.
						newRect.Y -= TimeSlotUIElement.COLOR_BAR_WIDTH - 1;
						newRect.Height = TimeSlotUIElement.COLOR_BAR_WIDTH;
						newRect.Width++;
						highlightElem.Rect = newRect;

						this.ChildElements.Add( highlightElem );

						highlightElem = null;
						highlightElem = (AppointmentSelectedUIElement)UIElement.ExtractExistingElement(oldElements, typeof(AppointmentSelectedUIElement), true);

						if ( null == highlightElem )
							highlightElem = new AppointmentSelectedUIElement( this, apptHelpers[ i ].Appt );
						else
							highlightElem.Appointment = apptHelpers[ i ].Appt;

						newRect = apptElem.Rect;
						newRect.Y = newRect.Bottom;
						newRect.Height = TimeSlotUIElement.COLOR_BAR_WIDTH;
						newRect.Width++;
						highlightElem.Rect = newRect;

						this.ChildElements.Add( highlightElem );
					}
				}
				// A hidden appointment sets the up indicator when it ends before the first visible
				// slot, otherwise the down indicator. The indicators are only ever set to true
				// here.
				if ( ! apptHelpers[ i ].IsVisible )
				{
					if ( apptHelpers[ i ].EndingTimeSlot < this.DayView.FirstVisibleTimeSlotIndex )
                        this.DayView.ShowMoreItemsUpIndicator = true;
					else 
						this.DayView.ShowMoreItemsDownIndicator = true;
				}
			}
		}
		#endregion

		#region GetAppointmentColumnWidths
		private int[] GetAppointmentColumnWidths( int totalAvailableWidth, int totalColumns )
		{
			// Integer division; the leftover pixels go one each to the leading columns. For
			// example, 103 pixels in 4 columns gives 26, 26, 26, 25.
			int columWidth      = totalAvailableWidth / totalColumns;
			int widthRemoved    = 0;

			int [] columns      = new int[ totalColumns ];
			// Size the columns
			for ( int i = 0; i < totalColumns; i++ )
			{
				    columns[ i ]    = columWidth;
				    widthRemoved   += columWidth;
			}

			int remain = totalAvailableWidth - widthRemoved;

			// Spread the remainder over the first columns
			if ( remain != 0 )
			{
				for ( int i = 0; i < remain; i++ )
				{
					columns[ i ]++;
				}
			}

			return columns;
		}
		#endregion

		#region GetWidthOfPreviousColumns
		/// <summary>
		/// Returns the x offset of currentColumn, which is the sum of the widths before it. Column
		/// 0 gives 0.
		/// </summary>
		private int GetWidthOfPreviousColumns( int[] columWidths, int currentColumn )
		{
			int widthOfPrevious = 0;
			for ( int i = 0; i < currentColumn; i++ )
			{
				widthOfPrevious += columWidths[ i ];
			}
			return widthOfPrevious;
		}
		#endregion

        #endregion PositionChildElements         

        #endregion Position Methods

        #region Properties

        #region isFirstVisibleDay && IsFirstVisibleDay

        private bool isFirstVisibleDay;
        internal bool IsFirstVisibleDay
        {
            get { return this.isFirstVisibleDay; }
            set { this.isFirstVisibleDay = value; }
        }

        #endregion isFirstVisibleDay && IsFirstVisibleDay

        #region Date

        internal DateTime Date
        {
            get
            {
                // The date context is read back and truncated to midnight.
                return ((DateTime)(this.GetContext(typeof(DateTime)))).Date;
            }
            set
            {
                this.SetPrimaryContext(value);
            }
        }

        #endregion Date

        #region VisibleDay
        internal VisibleDay VisibleDay
        {
            get
            {
                DateTime visibleDayDate = ((DateTime)(this.GetContext(typeof(DateTime)))).Date;
				VisibleDaysCollection visibleDays = DayView.VisibleDays;
				// Looks up the visible day by this element's date.
				return visibleDays[visibleDayDate];
            }
        }
        #endregion

        #endregion Properties

        #region Methods

        #region SetPrimaryContext

        internal void SetPrimaryContext(object context)
        {
            this.PrimaryContext = context;
        }
        #endregion SetPrimaryContext

        #region IsXCoordinateInElement
        internal bool IsXCoordinateInElement(int xCoordinate)
        {
            Rectangle rect = this.Rect;
            // Only the x test matters, because the y is the rectangle's own top. A zero-height
            // rectangle therefore always returns false.
            return rect.Contains(xCoordinate, this.Rect.Top);
        }

        #endregion IsXCoordinateInElement

        #region IsYCoordinateInElement
        internal bool IsYCoordinateInElement(int yCoordinate)
        {
            Rectangle rect = this.Rect;
            // Only the y test matters, because the x is the rectangle's own left. A zero-width
            // rectangle always returns false.
            return rect.Contains(this.Rect.Left, yCoordinate);
        }
        #endregion IsYCoordinateInElement
        #endregion Methods

        #region Properties

        #region DayView

        internal UltraDayView DayView
        {
            get
            {
                System.Diagnostics.Debug.Assert(this.Control is UltraDayView);
                return (UltraDayView)this.Control;
            }
        }

        #endregion DayView

        #endregion Properties

        #region Classes
        #region ApptHelper
        /// <summary>
        /// Placement data for one appointment in this day: the slot range it covers, the column
        /// assigned to it, and the number of columns it shares.
        /// </summary>
        private class ApptHelper
        {
            #region Member Variables

            internal UltraDayView DayView;
            internal Appointment Appt;
            internal int StartingTimeSlot;
            internal int EndingTimeSlot;
            internal int TotalTimeSlots;
            internal int LargestColumnCount;
            /// <summary>
            /// Stays -1 until CreateAppointmentElements assigns a column.
            /// </summary>
            internal int TimeSlotColumn = -1;

            #endregion Member Variables

            #region Constructor

            internal ApptHelper( UltraDayView dayView, Appointment appt, DateTime date )
            {
                this.DayView = dayView;
                this.Appt = appt;
                this.SetStartingTimeSlot( date );
                this.SetEndingTimeSlot( date );
                // The count includes both ends: slots 3 to 5 give 3.
                this.TotalTimeSlots = this.EndingTimeSlot - this.StartingTimeSlot + 1;
            }

            #endregion Constructor

            #region Private Methods

            #region SetStartingTimeSlot

            private void SetStartingTimeSlot( DateTime date )
            {
                // The day view maps the appointment to slot indexes for this date, which lets
                // multi-day appointments be clipped to the day.
                this.StartingTimeSlot = this.DayView.GetStartingTimeSlotIndexForAppointmentOnDate( this.Appt, date );
            }

            #endregion SetStartingTimeSlot

            #region SetEndingTimeSlot

            private void SetEndingTimeSlot( DateTime date )
            {
                this.EndingTimeSlot = this.DayView.GetEndingTimeSlotIndexForAppointmentOnDate( this.Appt, date );
            }

            #endregion SetEndingTimeSlot

            #endregion Private Methods

            #region Properties

            #region IsVisible

            internal bool IsVisible
            {
                get
                {
                    // Visible when any slot in its range is visible in the day view.
                    for ( int i = this.StartingTimeSlot; i <= this.EndingTimeSlot; i++ )
                        if ( this.DayView.TimeSlots[ i ].IsVisible )
                            return true;

                    return false;
                }
            }

            #endregion IsVisible

            #endregion Properties
        }
        #endregion ApptHelper

        #region TimeSlotHelper
        /// <summary>
        /// Column occupancy for one time slot: which appointment sits in each column and the
        /// highest column used.
        /// </summary>
        private class TimeSlotHelper
        {
            #region Member Variables

            private ApptHelper[] appts;
            /// <summary>
            /// Starts at 0 even when the slot is empty, so MaxUsedColumn + 1 is never less than 1.
            /// </summary>
            private int maxIndex;

            #endregion Member Variables

            #region Constructor

            internal TimeSlotHelper()
            {
            }

            #endregion Constructor

            #region Properties

            #region Appts

            internal ApptHelper[] Appts
            {
                get
                {
                    // The column array is allocated on first use, with room for
                    // MAX_TIME_SLOT_COLUMNS entries.
                    if ( null == this.appts )
                    {
                        this.appts = new ApptHelper[ MAX_TIME_SLOT_COLUMNS ];
                    }
                    return this.appts;
                }
            }

            #endregion Appts

            #region MaxUsedColumn

            internal int MaxUsedColumn
            {
                get
                {
                    return this.maxIndex;
                }
            }

            #endregion MaxUsedColumn

            #region FirstFreeColumn

            internal int FirstFreeColumn
            {
                get 
                {
                    // With no array yet, column 0 is free; the lowest null entry is returned
                    // otherwise.
                    if ( null == this.appts )
                        return 0;

                    for ( int i = 0; i < MAX_TIME_SLOT_COLUMNS; i++ )
                        if ( null == this.appts[ i ] ) 
                            return i;

                    return -1;
                }
            }

            #endregion FirstFreeColumn

            #endregion Properties

            #region Methods

            #region AddAppt

            internal void AddAppt( ApptHelper appt, int index )
            {
                // The index must be between 0 and MAX_TIME_SLOT_COLUMNS − 1 for the array store
                // below.
                if ( index > this.maxIndex )
                    this.maxIndex = index;

                this.Appts[ index ] = appt;
            }

            #endregion AddAppt

            #endregion Methods
        }
        #endregion TimeSlotHelper
        #endregion Classes
    }
	#endregion
}
