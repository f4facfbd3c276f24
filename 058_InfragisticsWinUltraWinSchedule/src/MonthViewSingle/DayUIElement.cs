using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// Represents a specific date in the control
	/// </summary>
	public class DayUIElement : Infragistics.Win.UIElement
	{
		#region Private Members
		private System.DateTime date;

		private Day day;

		// Lazily created element that displays the day number.
		//
		private DayNumberUIElement dayNumberElement;

		//We need to notify parent of larger activity UIElements so they can make necessary adjustments
		//tells parent that SOMETHING is hidden given height of availible area
		private	bool moreActivityIndicatorVisible;

		//For accessing position
		private int visiblePosition = -1;

		//This rect defines the region of this day that non day specific activityies like multiday days may be put.
		//This start below day number and goes to bottom of day not including borders.  
		//It is added, but never removed to so the getter must check for 0 height and width.
		private System.Drawing.Rectangle multiDayActivityArea = new Rectangle(0,0,0,0);

		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Constructor initializes visiblePosition and Date
		/// </summary>
		/// <param name="parent">Parent Element</param>
		/// <param name="visiblePosition">Visible position to layout element</param>
		/// <param name="date">Date represented by this element</param>
		public DayUIElement( UIElement parent, int visiblePosition, DateTime date ) : base( parent ) 
		{
			this.visiblePosition = visiblePosition;
			this.date = date;
							
			if ( !((UltraMonthViewSingle)this.Control).CalendarInfo.IsDateEnabled( this.Date ) )
			{
				this.Enabled = false;
			}
		}

		/// <summary>
		/// Reuses this element for another cell; the cached Day is dropped only if the date really
		/// changed, since it belongs to the old date.
		/// </summary>
		internal void InitDate( int visiblePosition,  DateTime date )
		{
			if ( null != this.day &&
				this.date != date )
				this.day = null;


			this.visiblePosition = visiblePosition;
			this.date = date;
							
			if ( !((UltraMonthViewSingle)this.Control).CalendarInfo.IsDateEnabled( this.Date ) )
			{
				this.Enabled = false;
			}
			else
				this.Enabled = true;

			// Resetting the area forces it to be recomputed for the new cell bounds and makes any
			// earlier reservations no longer count.
			this.multiDayActivityArea = new Rectangle(0,0,0,0);
			this.moreActivityIndicatorVisible = false;

		}

		#endregion Constructor

		#region Properties

		#region Infragistics Extended Internal Properties

		internal DayNumberUIElement GetDayNumberUIElement()
		{
			return this.DayNumberElement;
		}

		#endregion Infragistics Extended Internal Properties

		#region Public Properties

		#region Description
		/// <summary>
		/// Date represented by this day
		/// </summary>
		public DateTime Date
		{
			get { return	this.date; }
		}
	
		#endregion Description

		#region Day
		/// <summary>
		/// Represents a day in a <see cref="Infragistics.Win.UltraWinSchedule.UltraCalendarInfo"/>
		/// </summary>
		public Day Day
		{
			get
			{ 
				if ( null == this.day )
					this.day = ((UltraMonthViewSingle)this.Control).CalendarInfo.GetDay( date, true );

				return this.day;
			}
		}

		/// <summary>
		/// Overridden. Returns the contexts that are associated with this element and
		/// optionally those of its parent element(s) and or child element(s).
		/// </summary>
		/// <param name="type">The type of context to retrieve.</param>
		/// <param name="checkParentElements">If True, parent element(s) also will be queried for the specified context. The context of the closest matching element in the hierarchy will be returned.</param>
		/// <returns>The specified context object if found; otherwise null.</returns>
		public override object GetContext( Type type, bool checkParentElements )
		{
			// Only a Day context is answered here; every other type goes to the parent, never to
			// children.
			if (type == typeof( Day ))
				return this.Day;

			if ( checkParentElements && this.Parent != null )
				return this.Parent.GetContext(type);

			return null;
		}
		#endregion Day
    
		#endregion Public Properties
    
		#region Infragistics Internal Properties
		#region ContinueDescendantSearch

		/// <summary>
		/// called when checking if a matching context can be found in
		/// a child of this object
		/// </summary>
		/// <param name="type">Requested type</param>
		/// <param name="contexts">Context to match</param>
		/// <returns>True to continue the descendant search</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			if ( contexts != null )
			{
				for( int i = 0; i < contexts.Length; i++ )
				{
					// The first DateTime or Day in the list decides the outcome; only the date
					// part is compared, so times are ignored.
					if ( contexts[i] is DateTime)
						return this.date.Date == ((DateTime)contexts[i]).Date;
					else if( contexts[i] is Day )
					{
						// When the Day is already cached, matching is by reference; otherwise it
						// falls back to comparing dates.
						if( null != this.day )
							return this.day == contexts[i];
						else
							return ((Day)contexts[i]).Date == this.date.Date;
					}
				}	
			}
	
			return true;
		}


		#endregion ContinueDescendantSearch

		#region SelectableItem
		/// <summary>
		/// returns SelectableItem
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Day; }
		}

		#endregion SelectableItem

		#region VisiblePosition
		/// <summary>
		/// VisiblePosition provides access to internal visible position(s) of this object
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}
		#endregion VisiblePosition	

		#region MultiDayActivityArea
		/// <summary>
		/// Available area for MultiDayActivities
		/// </summary>
		internal System.Drawing.Rectangle MultiDayActivityArea
        {
			get
			{
                // Stays valid after being shrunk to height 0 only if the width is nonzero; a
                // zero-width, zero-height area is rebuilt.
                if (multiDayActivityArea.Width == 0 && multiDayActivityArea.Height == 0)
				{
					UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
					// "Wj" has both a tall capital and a descender, giving a full line height for
					// the day number row.
					Size meas = monthView.MeasureString("Wj", this );
					int heightPadding = monthView.GetDayNumberHeightPaddingConst();
                    // The area starts below one text line plus top and bottom padding; e.g. a 100
                    // tall interior, 15 text height and padding 2 gives Top + 19 and height 81.
                    multiDayActivityArea = new Rectangle(
						this.RectInsideBorders.Left, 
						this.RectInsideBorders.Top + meas.Height + heightPadding*2, 
						this.RectInsideBorders.Width, 
						this.RectInsideBorders.Height - ( meas.Height + heightPadding*2 ) );
				}
                return multiDayActivityArea;
            }
        }
		#endregion MultiDayActivityArea

		#region MoreActivityIndicatorVisible
		/// <summary>
		/// Should more activity indicator be visible if so, a more activity ui element will be drawn in center of this and added to contexts.  This property
		/// is only respected if <see cref="Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle.ShowMoreActivityIndicator"/> is true.  Default is false, and
		/// it will be reset to false when the day is repainted.
		/// </summary>
		public bool MoreActivityIndicatorVisible
		{
			get{ return this.moreActivityIndicatorVisible; }
			set
			{
				//Since multiday activites may on some days be shown inside a DateRangeRegion, if they have, for example, a border, they would appear to end
				//early, and with "more" color or border all multiday activities designed to show indeterminite data use "more" color etc, just set and use this property
				this.moreActivityIndicatorVisible = value;
			}
		}
				
		#endregion	MoreActivityIndicatorVisible

		#region Border Properties

		/// <summary>
		/// Returns the border style of this element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
				return monthView.GetResolvedBorderStyleDay();
			}
		}

		/// <summary>
		/// Get which of the sides of the border element should be drawn
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				if ( BorderStyle == UIElementBorderStyle.None )
					return 0;
				return this.GetBorderSides();
			}
		}

		#endregion Border Properties

		#region ClipChildren

		/// <summary>
		/// Days are always clipped
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		#endregion ClipChildren

		#region DayNumberElement

		private DayNumberUIElement DayNumberElement
		{
			get
			{
				UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
				// Reading this property also refreshes Enabled, so enabled state follows the
				// current date every time the day number is laid out.
				if ( !monthView.CalendarInfo.IsDateEnabled( this.Date ) )
				{
					this.Enabled = false;
				}
				else
					this.Enabled = true;

				if ( null == this.dayNumberElement )
					this.dayNumberElement = new DayNumberUIElement( this );

				return this.dayNumberElement;
			}
		}

		#endregion DayNumberElement

		#endregion Infragistics Internal Properties
		#endregion Properties

		#region Overriden Methods

		#region PositionChildElements
		/// <summary>
		/// positions any descendants of this element
		/// </summary>
		protected override void PositionChildElements()
		{
			int paddingDirection = 1;

			// Dropping the whole collection, not clearing it, lets ChildElements create a fresh
			// one.
			if( null != this.childElementsCollection )
				this.childElementsCollection = null;

			this.DayNumberElement.InitText( this.GetDisplayString() );
			this.ChildElements.Add( this.DayNumberElement );

			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			int defaultPadding = monthView.GetDefaultPaddingConst();
			int interActivityPadding = monthView.GetInterActivityPaddingConst();
			int dayNumberBorderPadding = monthView.GetDayNumberBorderPaddingConst();
			WeekUIElement parentWeek = (WeekUIElement)this.Parent;

			bool showAppointments = false;
			bool showNotes = false;
			bool showHolidays = false;

			if ( ( monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) != 0 )
				showHolidays = true;
			if ( ( monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) != 0 )
				showAppointments = true;
			if ( ( monthView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes ) != 0 )
				showNotes = true;

			Size meas = monthView.MeasureString( "Wj", this );
			this.DayNumberElement.Rect = new Rectangle(
				this.RectInsideBorders.Left + dayNumberBorderPadding,
				this.RectInsideBorders.Top + dayNumberBorderPadding,
				this.RectInsideBorders.Width - dayNumberBorderPadding * 2,
				meas.Height + monthView.GetDayNumberHeightPaddingConst() + dayNumberBorderPadding );

			// Passing false avoids creating a Day; with no existing Day, no holidays, appointments
			// or notes are laid out.
			Day existingDay = monthView.CalendarInfo.GetDay( this.Date, false );
			int activityHeight = 0;

			//Single day holidays
			if ( null != existingDay && monthView.CalendarInfo.Holidays.Count > 0 && showHolidays )
			{
				Holiday holiday = null;
				for ( int i = 0; i < monthView.CalendarInfo.Holidays.Count; i++ )
				{
					holiday = monthView.CalendarInfo.Holidays[i];
					if ( !monthView.IsMultiDayHoliday( holiday ) &&
						holiday.Visible &&
						monthView.RemoveTime( this.Date ) == monthView.RemoveTime( holiday.StartDate ) )
					{
						SingleDayHolidayUIElement holidayElement = new SingleDayHolidayUIElement( this, holiday );
						activityHeight = monthView.GetHolidayRectHeight( holidayElement.Holiday );
						Rectangle holidayRect = this.GetNextSingleDayActivityArea( activityHeight );
						// A short rectangle means the item does not fit; the week is told to show
						// a more-activity indicator, and all later items are skipped because the
						// method returns.
						if ( holidayRect.Height < activityHeight )
						{
							parentWeek.AddMoreActivityUIElement( this );
							return;
						}
						// Insets the rectangle by the default padding on the left and right only.
						holidayRect.Inflate( defaultPadding * -1 * paddingDirection, 0 );
						holidayElement.Rect = holidayRect;
						this.ChildElements.Add( holidayElement );
						// Reserves the item's height plus the gap between items, so the next item
						// starts below it.
						this.DecreaseMultiDayActivityAreaHeight( activityHeight + interActivityPadding );
					}
				}
			}

			//Single day appointments
			if ( null != existingDay && monthView.CalendarInfo.Appointments.Count > 0 && showAppointments )
			{
				Appointment appointment = null;
				for ( int i = 0; i < monthView.CalendarInfo.Appointments.Count; i++ )
				{
					appointment = monthView.CalendarInfo.Appointments[i];
					if ( this.IsSingleDayAppointment( appointment ) &&
						appointment.Visible &&
						monthView.RemoveTime( this.Date ) == monthView.RemoveTime( appointment.StartDateTime ) )
					{
						SingleDayAppointmentUIElement appointmentElement = new SingleDayAppointmentUIElement( this, appointment );
						activityHeight = monthView.GetAppointmentRectHeight( appointment );
						Rectangle appointmentRect = this.GetNextSingleDayActivityArea( activityHeight );
						if ( appointmentRect.Height < activityHeight )
						{
							parentWeek.AddMoreActivityUIElement( this );
							return;
						}
						appointmentRect.Inflate( defaultPadding * -1 * paddingDirection, 0 );
						appointmentElement.Rect = appointmentRect;
						this.ChildElements.Add( appointmentElement );
						this.DecreaseMultiDayActivityAreaHeight( activityHeight + interActivityPadding );
					}
				}
			}

			//Notes
			if ( null != existingDay && monthView.CalendarInfo.Notes.Count > 0 && showNotes )
			{
				Note note = null;
				for ( int i = 0; i < monthView.CalendarInfo.Notes.Count; i++ )
				{
					note = monthView.CalendarInfo.Notes[i];
					if ( note.Visible &&
						monthView.RemoveTime( this.Date ) == monthView.RemoveTime( note.Date ) )
					{
						NoteUIElement noteElement = new NoteUIElement( this, note );
						activityHeight = monthView.GetNoteRectHeight( note );
						Rectangle noteRect = this.GetNextSingleDayActivityArea( activityHeight );
						if ( noteRect.Height < activityHeight )
						{
							parentWeek.AddMoreActivityUIElement( this );
							return;
						}
						noteRect.Inflate( defaultPadding * -1 * paddingDirection, 0 );
						noteElement.Rect = noteRect;
						this.ChildElements.Add( noteElement );
						this.DecreaseMultiDayActivityAreaHeight( activityHeight + interActivityPadding );
					}
				}
			}
		}
		#endregion PositionChildElements

		#region InitAppearance
		/// <summary>
		/// initializes the desired appearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			monthView.ResolveDayAppearance( this.Date, ref appearance, ref requestedProps );
		}
		#endregion InitAppearance

		#endregion Overriden Methods

		#region Infragistics Extended internal methods
		#region DecreaseMultiDayActivityAreaHeight
		internal void DecreaseMultiDayActivityAreaHeight( int amount )
		{
			// Taking the full height or more collapses the area to zero height at its bottom edge
			// instead of letting the height go negative.
			if( amount >= this.MultiDayActivityArea.Height )
			{
				this.multiDayActivityArea = new Rectangle( 
                    this.multiDayActivityArea.Left, 
					this.multiDayActivityArea.Bottom, 
					this.multiDayActivityArea.Width, 
					0 );				
			}
			else
			{
				this.multiDayActivityArea = new Rectangle( 
                    this.multiDayActivityArea.Left, 
					this.multiDayActivityArea.Top + amount, 
					this.multiDayActivityArea.Width, 
					this.multiDayActivityArea.Height - amount );
			}
		}
		#endregion DecreaseMultiDayActivityAreaHeight
		#endregion Infragistics Extended internal methods

		#region Private Methods
		#region GetRow
		private int GetRow()
		{
			WeekUIElement parentWeek = (WeekUIElement)this.Parent;
			return parentWeek.VisiblePosition;
		}
		#endregion GetRow

		#region GetDisplayString
		private string GetDisplayString()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			string displayString = string.Empty;
			string format = string.Empty;
			string monthFormat = string.Empty;

			if ( DayDisplayStyleEnum.Auto == monthView.DayDisplayStyle )
			{
				// The long date pattern minus its weekday parts becomes the format for a
				// month-and-day label.
				format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dddd", string.Empty, ref format );
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "ddd", string.Empty, ref format );
				UltraScheduleControlBase.CleanFormatString( ref format );
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );

				//First day of the month or the first visible day gets the month description
				if ( this.Date.Day == 1 || ( this.visiblePosition == 0 && this.GetRow() == 0 ) )
				{
					// The year is shown in two digits only where the year style asks for it;
					// otherwise it is stripped.
					if ( this.Date.Day == 1 &&
						( ( YearDisplayStyleEnum.Default == monthView.YearDisplayStyle && this.Date.Month == 1 ) ||
						YearDisplayStyleEnum.FirstDayOfMonth == monthView.YearDisplayStyle ) )
					{
						UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "yyyy", "yy", ref format );
					}
					else
					{
						UltraScheduleControlBase.StripYearPortionFromFormatString( ref format );
						UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
					}

					monthFormat = format;
					monthView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref monthFormat );
					displayString = this.Date.ToString( monthFormat );
					// Falls back from full month name to abbreviated name to day number alone,
					// taking the first that fits the cell width.
					if ( monthView.MeasureString( displayString, this ).Width <= this.RectInsideBorders.Width )
						return displayString;

					//Try the abbreviated month name
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref format );
					monthFormat = format;
					monthView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref monthFormat );
					displayString = this.Date.ToString( monthFormat );
					if ( monthView.MeasureString( displayString, this ).Width <= this.RectInsideBorders.Width )
						return displayString;

					return monthView.GetDayPortionOfDisplayString( this.Date.Day );
				}

				return monthView.GetDayPortionOfDisplayString( this.Date.Day );
			}
			else if ( DayDisplayStyleEnum.Full == monthView.DayDisplayStyle ||
				DayDisplayStyleEnum.Medium == monthView.DayDisplayStyle )
			{
				format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

				if ( this.Date.Day == 1 &&
					( ( YearDisplayStyleEnum.Default == monthView.YearDisplayStyle && this.Date.Month == 1 ) ||
					YearDisplayStyleEnum.FirstDayOfMonth == monthView.YearDisplayStyle ) )
				{
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "yyyy", "yy", ref format );
				}
				else
				{
					UltraScheduleControlBase.StripYearPortionFromFormatString( ref format );
					UltraScheduleControlBase.CleanFormatString( ref format );
					UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
				}

				if ( DayDisplayStyleEnum.Medium == monthView.DayDisplayStyle )
				{
					// A plain Replace is applied before the literal-aware replace, so "MMMM"
					// inside literal text is shortened too.
					format = format.Replace( "MMMM", "MMM" );
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref format );
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dddd", "ddd", ref format );
				}

				monthView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref format );
				displayString = this.Date.ToString( format );
				return displayString;
			}

			return monthView.GetDayPortionOfDisplayString( this.Date.Day );
		}
		#endregion GetDisplayString

		#region GetBorderSides
		private System.Windows.Forms.Border3DSide GetBorderSides()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			WeekUIElement parentWeek = (WeekUIElement)this.Parent;
			Border3DSide borderSides = Border3DSide.All;
			if ( !parentWeek.CanMergeAdjacentBorders() )
				return borderSides;

			if ( this.visiblePosition == 0 )
				borderSides &= ~Border3DSide.Left;

			// A compressed Sunday sits under Saturday in the same column, so it keeps its top
			// border as the divider.
			if ( parentWeek.VisiblePosition == 0 && !this.IsCompressedSunday() )
				borderSides &= ~Border3DSide.Top;

			borderSides &= ~Border3DSide.Right;

			// The bottom border is kept only for the last week when the control has no border, and
			// never for a compressed Saturday, whose Sunday continues below it.
			if ( parentWeek.VisiblePosition != monthView.VisibleWeeks - 1 ||
				monthView.BorderStyle != UIElementBorderStyle.None ||
				this.IsCompressedSaturday() )
				borderSides &= ~Border3DSide.Bottom;

			return borderSides;
		}
		#endregion GetBorderSides

		#region IsCompressedSaturday
		private bool IsCompressedSaturday()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			if ( WeekendDisplayStyleEnum.Compressed == monthView.InternalGetWeekendDisplayStyle() &&
				this.Date.DayOfWeek == System.DayOfWeek.Saturday )
				return true;

			return false;
		}
		#endregion IsCompressedSaturday

		#region IsCompressedSunday
		private bool IsCompressedSunday()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			if ( WeekendDisplayStyleEnum.Compressed == monthView.InternalGetWeekendDisplayStyle() &&
				this.Date.DayOfWeek == System.DayOfWeek.Sunday )
				return true;

			return false;
		}
		#endregion IsCompressedSunday

		#region IsSingleDayAppointment
		private bool IsSingleDayAppointment( Appointment appointment )
		{
			//An appointment ending at midnight ends on the previous day
			if ( appointment.EndDateTime == appointment.EndDateTime.Date )
			{
				// A zero-length appointment at midnight is single-day.
				if ( appointment.StartDateTime == appointment.EndDateTime )
					return true;

				return appointment.EndDateTime.AddDays( -1d ) == appointment.StartDateTime.Date;
			}

			return appointment.StartDateTime.Date == this.Date.Date &&
				appointment.EndDateTime.Date == this.Date.Date;
		}
		#endregion IsSingleDayAppointment

		#region GetNextSingleDayActivityArea
		/// <summary>
		/// Returns an empty rectangle when there is no room; callers treat a height below the
		/// request as overflow.
		/// </summary>
		private System.Drawing.Rectangle GetNextSingleDayActivityArea( int height )
		{
			if ( this.MultiDayActivityArea.Height < height )
				return new Rectangle( 0, 0, 0, 0 );

			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;

			//Without any multiday activity the whole remaining area is free
			if ( !monthView.CalendarInfo.DoesDateRangeHaveVisibleActivity( this.Date ) )
				return new Rectangle( this.MultiDayActivityArea.Left, this.MultiDayActivityArea.Top, this.MultiDayActivityArea.Width, height );

			if ( !this.HasMultiDayActivity() )
				return new Rectangle( this.MultiDayActivityArea.Left, this.MultiDayActivityArea.Top, this.MultiDayActivityArea.Width, height );

			//Scan down the center of the day for a gap not covered by multiday activities
			int centerX = this.RectInsideBorders.Left + this.RectInsideBorders.Width / 2;
			UIElement element = null;
			Point point = new Point();
			int freeHeight = 0;
			int freeTop = 0;

			// Hit-tests one pixel row at a time down the center; a pixel counts as free only when
			// the element found there is a DayUIElement itself, so multi-day bars and children
			// break the run.
			for ( int y = this.DayNumberElement.Rect.Bottom + 1; y < this.RectInsideBorders.Bottom; y++ )
			{
				point.X = centerX;
				point.Y = y;
				element = monthView.GetControlUIElement().ElementFromPoint( point );
				if ( element is DayUIElement )
				{
					if ( freeHeight == 0 )
						freeTop = y;
					freeHeight++;
				}
				else
					freeHeight = 0;

				// The first run of free rows at least the requested height wins; its top is pushed
				// down by the gap between items.
				if ( freeHeight >= height )
				{
					return new Rectangle(
						this.RectInsideBorders.Left,
						freeTop + monthView.GetInterActivityPaddingConst(),
						this.RectInsideBorders.Width,
						height );
				}
			}

			return new Rectangle( 0, 0, 0, 0 );
		}
		#endregion GetNextSingleDayActivityArea

		#region HasMultiDayActivity
		private bool HasMultiDayActivity()
		{
			UltraMonthViewSingle monthView = (UltraMonthViewSingle)this.Control;
			Day existingDay = monthView.CalendarInfo.GetDay( this.Date, false );
			if ( null == existingDay )
				return false;

			foreach ( Appointment appointment in existingDay.Appointments )
			{
				if ( monthView.IsMultiDayAppointment( appointment ) )
					return true;
			}

			foreach ( Holiday holiday in existingDay.Holidays )
			{
				if ( monthView.IsMultiDayHoliday( holiday ) )
					return true;
			}

			return false;
		}
		#endregion HasMultiDayActivity
		
		#endregion Private Methods
	}
}
