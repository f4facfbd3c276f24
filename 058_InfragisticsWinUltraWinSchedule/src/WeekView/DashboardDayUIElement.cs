using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;


using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	/// <summary>
	/// Element for a dashboard day within the dashboard week view
	/// </summary>
	public class DashboardDayUIElement : UIElement
	{
		#region Private Vars

		private DateTime date;
		private Day day;
        
		/// <summary>
		/// Whether this day is drawn in the top or the bottom half of its row; the bottom border is
		/// removed for the top half.
		/// </summary>
		private DaySizeAndPositionInfo position;
		private bool moreActivityIndicatorVisible;
		private int defaultPadding; 
		private int interActivityPadding;
		/// <summary>
		/// Row and column start at -1 until the constructor or ReInitializeElement assigns a grid
		/// position.
		/// </summary>
		private int row = -1;
		private int col = -1;

		/// <summary>
		/// An empty rectangle means the activity area has not been computed; ActivityArea then
		/// rebuilds it from RectInsideBorders.
		/// </summary>
		private Rectangle activityArea = new Rectangle( 0, 0, 0, 0 );
		/// <summary>
		/// Multiplier applied to defaultPadding when insetting activity rectangles horizontally; at
		/// 1 each side loses defaultPadding pixels.
		/// </summary>
		private int horizontalPadding = 1;
		#endregion //Private Vars
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardDayUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="date">Associoated date</param>
		/// <param name="row">Row in the dashboard grid</param>
		/// <param name="col">Column in the dashboard grid</param>
		/// <param name="position">Indicates whether the day is in the top or bottom half of the row</param>
		public DashboardDayUIElement(UIElement parent, DateTime date, int row, int col, DaySizeAndPositionInfo position)
			: base( parent )
		{
			
			// The parent must belong to a DashboardUltraWeekView; the cast throws for any other
			// control.
			DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;

			this.date = date;
			
			this.row = row;
			this.col = col;
			this.position = position;
			this.defaultPadding = view.GetDefaultPaddingConst();
			this.interActivityPadding = view.GetInterActivityPaddingConst();

			// Disabled dates get a disabled element; a new element starts enabled, so only the
			// disabled case needs setting here.
			if (!view.CalendarInfo.IsDateEnabled(this.Date))
				this.Enabled = false;
		}

        /// <summary>
        /// Lets an existing element be reused for another date and grid position without being
        /// recreated.
        /// </summary>
        internal void ReInitializeElement(DateTime date, int row, int col, DaySizeAndPositionInfo position)
        {
            // if we are re-initializing this element to a new day, then flush our cached Day object.
            if (this.day != null && this.date != date)
                this.day = null;

            this.date = date;

            this.row = row;
            this.col = col;
            this.position = position;

            DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;
            // Enabled is set in both branches because a reused element may carry the state of its
            // previous date.
            if (!view.CalendarInfo.IsDateEnabled(this.Date))
                this.Enabled = false;
            else
                this.Enabled = true;

			// Cleared so the next layout recomputes the activity area and overflow state for the
			// new date.
			this.activityArea = new Rectangle(0, 0, 0, 0);
			this.moreActivityIndicatorVisible = false;
        }

		#endregion //Constructor
		
		#region Properties

		/// <summary>
		/// Gets the date associated with the element.
		/// </summary>
		public DateTime Date
		{
			get { return this.date; }
		}
		
		/// <summary>
		/// Gets the associated day
		/// </summary>
		public Day Day
		{
			get
			{
				// The Day is created on first access (GetDay with true) and cached until the date
				// changes.
				if ( this.day == null )
					this.day = ((DashboardUltraWeekView)Control).CalendarInfo.GetDay( this.date, true );

				return this.day;
			}
		}
        /// <summary>
        /// Gets the context object associated with the element.
        /// </summary>
        public override object GetContext( Type type, bool checkParentElements )
		{
			// Only Day is answered by this element; any other type goes to the parent when
			// checkParentElements is set.
			if ( type == typeof(Day) )
				return this.Day;
										
			if ( checkParentElements && this.Parent != null )
				return this.Parent.GetContext( type );          
			return null;
		}

		/// <summary>
		/// Called to determine if childern of this element should be searched for the specified context type(s)
		/// </summary>
		/// <param name="type">Specifies the type of context to search for</param>
		/// <param name="contexts">Specifies an array that will be populated with the context object(s) associated with the elements</param>
		/// <returns>True to cause children of this element to be searched, false to abort the search of the elements children</returns>
		protected override bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			// With no contexts to match, the children are always searched.
			if ( contexts == null )
				return true;

			// Only the first DateTime or Day in the array decides the result; later entries are
			// not looked at.
			for ( int i = 0; i < contexts.Length; i++ )
			{
				// Only the calendar date is compared, so a DateTime with a time of day still
				// matches this element.
				if ( contexts[i] is DateTime )
					return this.Date.Date == ((DateTime)contexts[i]).Date;
				else if ( contexts[i] is Day )
				{
					// The Day property is only read when a Day is already cached, so searching
					// does not create Day objects; otherwise the dates are compared.
					if ( this.day != null )             
						return this.Day == contexts[i] ;
					else
						return Date.Date == ((Day)contexts[i]).Date ;
				}
			}

			return true;
		}
        /// <summary>
        /// Gets the object that is represented by the element. 
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get { return this.Day; }
		}
		
		/// <summary>
		/// Returns the Day Size and Position Info
		/// </summary>
		internal DaySizeAndPositionInfo Position
		{
			get { return this.position; }
		}

		/// <summary>
		/// Gets the column number
		/// </summary>
		internal int Column
		{
			get { return this.col; }
		}
		/// <summary>
		/// Gets the row number
		/// </summary>
		internal int Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// Gets the area within the borders that activities can appear
		/// </summary>
		internal Rectangle ActivityArea
		{
			get
			{
				// A zero-sized area is treated as not yet computed; an area shrunk to zero height
				// by DecreaseActivityAreaHeight but still wider than zero is kept.
				if ( this.activityArea.Width == 0 && this.activityArea.Height == 0 )
				{
					this.activityArea = new Rectangle( this.RectInsideBorders.Left, this.RectInsideBorders.Top, this.RectInsideBorders.Width, this.RectInsideBorders.Height );
				}

				return this.activityArea;
			}
		}

		/// <summary>
		/// Indicates whether this element has more activity than can be displayed at one time
		/// </summary>
		public bool MoreActivityIndicatorVisible
		{
			get { return this.moreActivityIndicatorVisible; }
			set {   this.moreActivityIndicatorVisible = value; }

		}
	
		#endregion //Properties

		#region Methods
	
		/// <summary>
		/// Decreases the available activity height
		/// </summary>
		/// <param name="amount">The amount to decrease by</param>
		internal void DecreaseActivityAreaHeight(int amount)
		{
			// When the amount uses up the rest of the height, the area collapses to zero height at
			// its bottom edge instead of going negative; with height 20 and amount 25 the new top
			// is the old bottom.
			if ( amount >= this.ActivityArea.Height )
			{
				this.activityArea = new Rectangle( this.activityArea.Left, this.activityArea.Bottom, this.activityArea.Width, 0 );
				return;
			}			
				
			// Removes space from the top, so the next activity is placed directly below the
			// previous one; with top 10, height 50 and amount 18, the area becomes top 28, height
			// 32.
			this.activityArea = new Rectangle( this.activityArea.Left, this.activityArea.Top + amount, this.activityArea.Width, (this.activityArea.Height - amount) ); 
		}
		#endregion //Methods

		#region Base class overrides
		#region BorderStyle

		/// <summary>
		/// Returns the border style of the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				DashboardUltraWeekView view = (DashboardUltraWeekView)this.Control;
				return view.GetResolvedBorderStyleDay();
			}
		}
		#endregion //BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets the sides that should display borders	
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				// With no border style no sides are drawn, whatever the grid position.
				if ( this.BorderStyle == UIElementBorderStyle.None )
					return (Border3DSide)0;
				
				return this.GetBorderSides();
			}
		}
		#endregion //BorderSides
        #region ClipChildren

        /// <summary>
        /// Indicates if Clip Children is on for Resize  
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }
        #endregion //ClipChildren

		#region PositionChildElements

		/// <summary>
		/// Creates and positions child elements that should be displayed for the current size.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Cleared so ActivityArea is recomputed from the current bounds before any activity is
			// placed.
			this.activityArea = new Rectangle( 0, 0, 0, 0 );
			this.moreActivityIndicatorVisible = false;
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			
			//Hold onto the old elements
			UIElementsCollection oldElements = this.childElementsCollection;
			
			//Reset the child elements collection
			if ( this.childElementsCollection != null)
				this.childElementsCollection = null;			
			
			//Start with the date length
			Size activitySize = control.MeasureString("Wj", this); 
			// Space for one line of the day number, using "Wj" to measure the full ascent and
			// descent, plus the day number padding; it is raised to the header image height if
			// that is taller.
			activitySize.Height += control.GetDayNumberHeightPaddingConst() + control.GetDayNumberBorderPaddingConst();
            // Take account for Image
            int imageHeight = this.GetImageHeight();
            activitySize = new Size(activitySize.Width, Math.Max(imageHeight, activitySize.Height));

			//If we fail the criteriea, add nothing else
			if(!control.CalendarInfo.DoesDateRangeHaveVisibleActivity(this.Date))
				return;	
			
			//Measure and position the heights of the activities
			if(control.ActivityDisplayStyle == ActivityDisplayStyleEnum.None)
				return;
			
			//Add activities based on the activity display style
            bool showAppointments = false;
			bool showNotes = false;
			bool showHolidays = false;
			// ActivityDisplayStyle is a flag set, so any combination of holidays, appointments and
			// notes can be shown.
			if ( (control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays) != 0 )
				showHolidays = true;
			if ( (control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments) != 0 )
				showAppointments = true;
			if ( (control.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes) != 0 )
				showNotes = true;

			//Get the day, and make sure we don't do naything if the day is null
			Day day = control.CalendarInfo.GetDay(this.Date, false);

			//Add holidays
            if ( day != null && control.CalendarInfo.Holidays.Count > 0 && showHolidays )
			{				
				//Create all the holidays and store to array				
				Holiday holiday = null;
				// Every holiday in the calendar is offered; AddHolidayUIElement filters out those
				// not on this date, hidden or already present.
				for(int i = 0; i < control.CalendarInfo.Holidays.Count; i++)
				{
					holiday = control.CalendarInfo.Holidays[i];
					this.AddHolidayUIElement(holiday);
				}
			}

			//Add Appointments
			Appointment appointment = null;
            if ( day != null && control.CalendarInfo.Appointments.Count > 0 && showAppointments)
			{				
				for(int i = 0; i < control.CalendarInfo.Appointments.Count; i++)
				{
					appointment = control.CalendarInfo.Appointments[i];
					this.AddAppointmentUIElement(appointment);
				}
			}

			//Add notes		
            Note note = null;
            if ( day != null && control.CalendarInfo.Notes.Count > 0 && showNotes)
			{				
				//Create the notes UI elements
				for(int i = 0; i < control.CalendarInfo.Notes.Count; i++)
				{
					note = control.CalendarInfo.Notes[i];
					this.AddNoteUIElement(note);
				}
			}
			
			//Finally, add the more activity indocator to the parent if applicable

			if( this.MoreActivityIndicatorVisible)
			{
				this.AddMoreActivityUIElement();
				// The parent is invalidated so the marker it now holds gets painted.
				this.Parent.Invalidate();
			}

			return;
		} 
		#endregion //PositionChildElements

		#region InitAppearance
		
		/// <summary>
		/// Called to initial the appearance element for this element.
		/// </summary>
		/// <param name="appearance">Source appearance</param>
		/// <param name="requestedProps">Lists which properties are still unresolved and being sought</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;
			control.ResolveDayAppearance( this.Date, ref appearance, ref requestedProps );
		}
		#endregion //InitAppearance

		#endregion //Base class overrides
		
		#region Private Methods

		private string GetDisplayString()
		{
			string displayString = string.Empty;

			DashboardUltraWeekView ctl = (DashboardUltraWeekView)this.Control;
			// Default picks the longest format that fits the width; Full, Medium and Short always
			// apply one fixed shortening of the long date pattern.
			if ( ctl.DayDisplayStyle == DayDisplayStyleEnum.Auto )
			{
				string formatString = this.GetFormatString();
				// The single "d" format is handled separately because DateTime.ToString treats a
				// lone "d" as the short date pattern rather than the day number.
				if ("d".Equals( formatString ))
				{
					displayString = this.Date.Day.ToString();
				}
				else
				{
					displayString = ((DateTime)this.Date).ToString(formatString);
				}
				
				return displayString;
			}
			else if ( ctl.DayDisplayStyle == DayDisplayStyleEnum.Full ) 
			{
				string targetFormat   = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern; 
				UltraScheduleControlBase.StripYearPortionFromFormatString( ref targetFormat);
				UltraScheduleControlBase.CleanFormatString( ref targetFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref targetFormat );										

				ctl.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref targetFormat );
				ctl.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref targetFormat);

				displayString = ((DateTime)this.Date).ToString(targetFormat);
			}
			else if ( ctl.DayDisplayStyle == DayDisplayStyleEnum.Medium ) 
			{
				string targetFormat   = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern; 
				UltraScheduleControlBase.StripYearPortionFromFormatString( ref targetFormat);
				UltraScheduleControlBase.CleanFormatString( ref targetFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref targetFormat );										
				
				// Medium shortens month and day names to their abbreviations, stripping any
				// literals left at the ends after each step.
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM","MMM",ref targetFormat ); 
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref targetFormat );										
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd","ddd",ref targetFormat ); 
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref targetFormat );												
				

				ctl.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref targetFormat );
				ctl.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref targetFormat);

				displayString = ((DateTime)this.Date).ToString(targetFormat);
			}
			else if ( ctl.DayDisplayStyle == DayDisplayStyleEnum.Short ) 
			{
				string targetFormat   = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern; 
				UltraScheduleControlBase.StripYearPortionFromFormatString(ref targetFormat);
				UltraScheduleControlBase.CleanFormatString(ref targetFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref targetFormat);													
				// Short removes the month entirely, abbreviates the weekday, drops commas and
				// collapses the double spaces those removals leave behind.
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M",string.Empty,ref targetFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref targetFormat);
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd","ddd",ref targetFormat);
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref targetFormat);
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",",string.Empty,ref targetFormat);
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  "," ",ref targetFormat);
				

				ctl.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref targetFormat );
				ctl.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref targetFormat);

				displayString = ((DateTime)this.Date).ToString(targetFormat);
			}
			return displayString;
		}
		
		/// <summary>
		/// Tries the long date pattern without year, then a medium form and finally a short form,
		/// returning the first whose text plus defaultPadding fits inside the borders; if none
		/// fits, the short form is returned anyway.
		/// </summary>
		private string GetFormatString()
		{
			DashboardUltraWeekView control = this.Control as DashboardUltraWeekView;

			//Start off with the long format, and then work our way down to 
			//short if it doesnt fit
			string formatString   = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern; 
			UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);			
			
			string displayString = string.Empty;
			UltraScheduleControlBase.CleanFormatString( ref formatString);
			
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString(ref formatString);
			
			// The day and month descriptions are applied to a copy used only for measuring; the
			// returned format gets them applied separately right before it is returned.
			displayString = formatString;
			control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref displayString );
			control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref displayString );
			string dateText = this.Date.ToString( displayString );

			Size textSize = control.MeasureString( dateText, this );
						
			if ( textSize.Width + this.defaultPadding <= this.RectInsideBorders.Width)
			{
				control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return formatString;
			}			

			//If not, try the medium string (9/4)						
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM","MMM",ref formatString );
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString ); 
			displayString = formatString;
            control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref displayString );
            control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref displayString );
            dateText = this.Date.ToString( displayString );

			textSize = control.MeasureString(dateText, this);

			if ( textSize.Width + defaultPadding <= this.RectInsideBorders.Width)
			{
				control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return formatString;
			}


			//If not, finally go to the short string
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M",string.Empty,ref formatString); 
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );						
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd","ddd",ref formatString);
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString ); 
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",",string.Empty,ref formatString );
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  "," ",ref formatString);			
							
			displayString = formatString;
            control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref displayString );
            control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref displayString );
            dateText = this.Date.ToString( displayString );

			textSize = control.MeasureString(dateText, this);

			if ( textSize.Width + defaultPadding <= this.RectInsideBorders.Width)
			{
				control.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				control.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return formatString;
			}

			return formatString;
		}

		/// <summary>
		/// Gets the border sides
		/// </summary>
		/// <returns>A <see cref="System.Windows.Forms.Border3DSide"/> with the sides that should display borders</returns>
		private Border3DSide GetBorderSides()
		{

			DashboardUltraWeekView control = (DashboardUltraWeekView)this.Control;

			// The parent must be a DashboardWeekAreaUIElement; its column and row counts decide
			// which edges are outer edges.
			DashboardWeekAreaUIElement areaElement = (DashboardWeekAreaUIElement)this.Parent;

			//Start out with all sides
			Border3DSide sides = Border3DSide.All; 
			
			if ( control.BorderStyle == UIElementBorderStyle.None )
			{
				// With no control border, days draw only the outer right edge and the bottom edge
				// of the last row's lower half, so inner lines are not drawn twice.
				if ( this.col != areaElement.GetNumberOfColumns() - 1 )
					sides &= ~Border3DSide.Right;

				if ( this.row != areaElement.GetNumberOfRows() - 1 || this.Position == DaySizeAndPositionInfo.TopHalfOfRow)
					sides &= ~Border3DSide.Bottom;

				return sides;
			}
			else
			{
				// Only merging the borders if we are the only day element within this row.
				//
				bool thisIsFirstDay = areaElement.CanMergeAdjacentBorders( );

				// Borders are only merged when the area allows it; otherwise every day draws all
				// four sides.
				if ( ! thisIsFirstDay )
				{						
					return sides;
				}
				
				//Subtract the sides
				if ( this.col == 0 )
					sides &= ~Border3DSide.Left;
				// Left and top are dropped on the first column and row, and right and bottom on
				// every day, leaving only the inner left and top lines.
				if ( this.row == 0) 
					sides &= ~Border3DSide.Top;
			
				//Make sure we don't double draw these, as we don't have
				//to draw to edges, just the insides
				sides &= ~Border3DSide.Right;
				sides &= ~Border3DSide.Bottom;

				return sides;
			}
		}


		/// <summary>
		/// Adds an element for a holiday
		/// </summary>
		/// <param name="holiday">The holiday to create the element from</param>
		private void AddHolidayUIElement(Holiday holiday)
		{								  
			//If the associated activity doesnt fit criteria for this day, we should just exit imediately
			if ( this.ElementAlreadyExists( holiday ) )
				return;

			if( !this.DoesActivityIncludeThisDay( holiday ) )
				return;

			//Finally, if the activity isn't visible, dont dispaly...
			if ( ! holiday.Visible )
				return;

			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			if( control.IsMultiDayHoliday( holiday ) )
				this.AddMultiDayHolidayUIElement( holiday );
			else
				this.AddSingleDayHolidayUIElement( holiday );
		}

		/// <summary>
		/// Adds an element for an appointment
		/// </summary>
		/// <param name="appointment">The appointment to create the element from</param>
		private void AddAppointmentUIElement(Appointment appointment)
		{
			//If the associated activity doesnt fit criteria for this day, we should just exit imediately
			if ( this.ElementAlreadyExists( appointment ) )
				return;

			if( !this.DoesActivityIncludeThisDay( appointment ) )
				return;       

			//Finally, if the activity isn't visible, dont dispaly...
			if ( ! appointment.Visible )
				return;                   
																	
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			if( control.IsMultiDayAppointment( appointment ) )
				this.AddMultiDayAppointmentUIElement( appointment );
			else
				this.AddSingleDayAppointmentUIElement( appointment );
		}

		/// <summary>
		/// Adds an element for an note
		/// </summary>
		/// <param name="note">The note to create the element from</param>
		private void AddNoteUIElement(Note note)
		{
			//If it doesnt fit criteria for this day, we should just exit imediately
			if ( this.ElementAlreadyExists( note ) )
				return;

			if( !this.DoesActivityIncludeThisDay( note ) )
				return;      

			//Finally, if the activity isn't visible, dont dispaly...
			if ( ! note.Visible )
				return;    
						
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			int noteHeight = control.GetNoteRectHeight( note );

			// An activity that does not fit is skipped and only flags overflow; smaller activities
			// later in the list can still be placed in the remaining space.
			if(noteHeight > this.ActivityArea.Height)
			{			
				this.MoreActivityIndicatorVisible = true;
				return;
			}

			//Create and add the element
			NoteUIElement noteElement = new NoteUIElement( this, note );
			Rectangle activityReaWithPadding = new Rectangle( this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, noteHeight );
			// Negative inflate narrows the rectangle by defaultPadding times horizontalPadding on
			// each side; with padding 2 and width 100 the note is 96 wide starting 2 pixels in.
			activityReaWithPadding.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
			noteElement.Rect = activityReaWithPadding;
			this.ChildElements.Add( noteElement );

			//Decrement the height area by the size of this activity
			this.DecreaseActivityAreaHeight( noteHeight + this.interActivityPadding ); 
			return ;		
		} 
		
		/// <summary>
		/// Adds a multi-day holiday element
		/// </summary>
		/// <param name="holiday">The holiday to represent</param>
		private void AddMultiDayHolidayUIElement(Holiday holiday)
		{			
			//If the activity will not fit, set the 'More Activity' indicator and 
			//just return
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			int holidayRectHeight = control.GetHolidayRectHeight( holiday );
			if(holidayRectHeight > this.ActivityArea.Height)
			{			
				this.MoreActivityIndicatorVisible = true;
				return;
			}

			//Get the correct rectangle
			DateTime start = control.RemoveTime(holiday.StartDate);
			DateTime end = control.RemoveTime(holiday.EndDate);
			DateTime current = control.RemoveTime( this.Date );
			bool start_ = false;
			bool end_ = false;
			// Start and end flags tell the element whether this day is the first or last day of
			// the holiday; a one-day range sets both.
			if ( start == this.Date )
				start_ = true;
			if ( end == this.Date )
				end_ = true;

      
			//Create and add the element
			MultiDayHolidayUIElement multiDayElement = new MultiDayHolidayUIElement( this, holiday, start_, end_ );
          
			//Position accordingly
			Rectangle activityReaWithPadding = new Rectangle( this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, holidayRectHeight);
			activityReaWithPadding.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
			multiDayElement.Rect = activityReaWithPadding;
			this.ChildElements.Add( multiDayElement );

			//Decrement the height area by the size of this activity
			this.DecreaseActivityAreaHeight( holidayRectHeight + this.interActivityPadding ); 
			return ;		
		} 

		/// <summary>
		/// Adds a single day holiday element
		/// </summary>
		/// <param name="holiday">The holiday to represent</param>
		private void AddSingleDayHolidayUIElement(Holiday holiday)
		{						
			//If the activity will not fit, set the 'More Activity' indicator and 
			//just return
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			int holidayRectHeight = control.GetHolidayRectHeight( holiday );
			if(holidayRectHeight > this.ActivityArea.Height)
			{			
				this.MoreActivityIndicatorVisible = true;
				return;
			}
			
			//Create and add the element
			SingleDayHolidayUIElement singleDayElement = new SingleDayHolidayUIElement( this, holiday );
			Rectangle activityReaWithPadding = new Rectangle( this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, holidayRectHeight );
			activityReaWithPadding.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
			singleDayElement.Rect = activityReaWithPadding;
			this.ChildElements.Add( singleDayElement );

			//Decrement the height area by the size of this activity
			this.DecreaseActivityAreaHeight( holidayRectHeight + this.interActivityPadding ); 
			return ;		
		} 

		/// <summary>
		/// Adds a multi-day appointment element
		/// </summary>
		/// <param name="appointment">The appointment to represent</param>
		private void AddMultiDayAppointmentUIElement(Appointment appointment)
		{
			
			//If the activity will not fit, set the 'More Activity' indicator and 
			//just return
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			int appointRectHeight = control.GetAppointmentRectHeight( appointment );
			if(appointRectHeight > this.ActivityArea.Height)
			{			
				this.MoreActivityIndicatorVisible = true;
				return;
			}

            // These are probably not necesaary, but included for compatibility with notes
            // removing of time because datetime, times shouldn't contain the time at all, (call removetime first )
            DateTime start = control.RemoveTime(appointment.StartDateTime);
			DateTime end   = control.RemoveTime(appointment.EndDateTime);
			DateTime current = control.RemoveTime( this.Date );

			// We need to only consider the date portion in case of appointments that end
			// at midnight or right at the start of the day.
			//
			if ( appointment.EndDateTime == appointment.EndDateTime.Date && start != end )
				end = end.AddDays( -1 );
			
			bool start_ = false;
			bool end_ = false;
			if ( start == this.Date )
				start_ = true;
			if ( end == this.Date )
				end_ = true;

			//Create and add the element
			MultiDayAppointmentUIElement multiDayElement = new MultiDayAppointmentUIElement( this, appointment, start_, end_ );
          
			//Position accordingly
			Rectangle activityReaWithPadding = new Rectangle( this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, appointRectHeight);
			activityReaWithPadding.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
			multiDayElement.Rect = activityReaWithPadding;
			this.ChildElements.Add( multiDayElement );

			//Decrement the height area by the size of this activity
			this.DecreaseActivityAreaHeight( appointRectHeight + this.interActivityPadding ); 
			return ;		
		} 

		/// <summary>
		/// Adds a single day appointment element
		/// </summary>
		/// <param name="appointment">The appointment to represent</param>
		private void AddSingleDayAppointmentUIElement(Appointment appointment)
		{			
			//If the activity will not fit, set the 'More Activity' indicator and 
			//just return
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			int appointRectHeight = control.GetAppointmentRectHeight( appointment );
			if(appointRectHeight > this.ActivityArea.Height)
			{			
				this.MoreActivityIndicatorVisible = true;
				return;
			}
	
			//Create and add the element
			SingleDayAppointmentUIElement singleDayElement = new SingleDayAppointmentUIElement( this, appointment );
			Rectangle activityReaWithPadding = new Rectangle( this.ActivityArea.Left, this.ActivityArea.Top, this.ActivityArea.Width, appointRectHeight);
			activityReaWithPadding.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
			singleDayElement.Rect = activityReaWithPadding;
			this.ChildElements.Add( singleDayElement );

			//Decrement the height area by the size of this activity
			this.DecreaseActivityAreaHeight( appointRectHeight + this.interActivityPadding ); 

			return ;		
		} 

		/// <summary>
		/// Returns a boolean indicating if the appropriate activity should be shown on this day
		/// </summary>
		/// <param name="activity">An appointment, holiday, or note object</param>
		/// <returns>A boolean indicating if the appropriate activity should be shown on this day</returns>
		private bool DoesActivityIncludeThisDay(object activity)
		{
			DashboardUltraWeekView control = (DashboardUltraWeekView)Control;
			DateTime div = control.RemoveTime(this.Date);

			//If the activity is is the range specified, return true, otherwise return
			if(activity is Holiday)
			{
				Holiday holiday = activity as Holiday;
				// Holiday dates are compared without their time removed, so a holiday start with a
				// time of day excludes its first day.
				if(div >= holiday.StartDate && div <= holiday.EndDate)
					return true;
			}
			if(activity is Appointment)
			{
				Appointment appointment = activity as Appointment;				
				
				// Appointments that end at midnight or right at the start of the day
				// do not include that day.
				//
				if ( div == appointment.EndDateTime )
				{
					if ( appointment.EndDateTime == appointment.EndDateTime.Date && appointment.StartDateTime != appointment.EndDateTime ) 
						return false;
				}
				if ( div >= control.RemoveTime(appointment.StartDateTime) && div <= control.RemoveTime(appointment.EndDateTime) )
					return true;
			}
			if(activity is Note)
			{
				Note note = activity as Note;
				if(control.RemoveTime(note.Date) == div )
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Adds at most one marker per date to the parent, since PositionChildElements can run
		/// several times and the parent's children persist across those runs.
		/// </summary>
		internal void AddMoreActivityUIElement()
		{
			//Only one should be added per "DashboardDayUIElement".
			foreach (UIElement element in this.Parent.ChildElements)
			{
				if (element is MoreActivityIndicatorUIElement)
				{
					MoreActivityIndicatorUIElement smaller = element as MoreActivityIndicatorUIElement;
					if(smaller.Date.Date == this.Date.Date)
						return;
				}

			}
			MoreActivityIndicatorUIElement smallerAddInd = new MoreActivityIndicatorUIElement( this.Parent, this.Date );
			this.Parent.ChildElements.Add( smallerAddInd );
		}

        // Return image height if visible and image exists, else 0
        private int GetImageHeight()
        {
            DashboardUltraWeekView control = this.Control as DashboardUltraWeekView;
            if (control == null)
                return 0;
            
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags req = AppearancePropFlags.Image;
            // Only the image property is requested from the day header appearance.
            control.ResolveDayHeaderAppearance(this.Date, ref appearance, ref req);

            Image image = appearance.Image as Image;
            if (image == null)
                return 0;
            return image.Height;                        
        }

		/// <summary>
		/// Called from the elements to check the activities
		/// </summary>
		/// <returns>A boolean indicating if the element is found otherwise, false</returns>
		private bool ElementAlreadyExists(object context)
		{
			// Only appointments, holidays and notes are checked; any other object is reported as
			// not present.
			if(!(context is Appointment) && !(context is Holiday) && !(context is Note))
				return false;

			if(context is Holiday)
			{
				Holiday holiday = context as Holiday;
				// Both single-day and multi-day element types are searched, since an activity
				// could be shown as either.
				if((UIElement)this.GetDescendant( typeof(SingleDayHolidayUIElement), holiday) != null)
					return true;
				
				if((UIElement)this.GetDescendant( typeof(MultiDayHolidayUIElement), holiday) != null)
					return true;
			
				return false;


			}
			else if(context is Appointment)
			{
				Appointment appointment = context as Appointment;
				if((UIElement)this.GetDescendant( typeof(SingleDayAppointmentUIElement),appointment) != null)
					return true;
				if((UIElement)this.GetDescendant( typeof(MultiDayAppointmentUIElement), appointment) != null)
					return true;

				return false;
			}
			else
			{
				Note note = context as Note;
				if((UIElement)this.GetDescendant( typeof( NoteUIElement ), note) != null)
					return true;

				return false;
			}
		}
		#endregion //Private Methods
	}
}
