#region Using directives

using System;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.WeekView;

#endregion

namespace Infragistics.Win.UltraWinSchedule.WeekView
{
    #region DayUIElement Class

    /// <summary>
    /// UIElement that represents a Day in the WeekView.
    /// </summary>
    public class DayUIElement : UIElement
	{
		#region Member Variables

		private DateTime date;
		private Day day;
		private DaySizeAndPositionInfo position;
		private Rectangle activityArea = new Rectangle( 0, 0, 0, 0 );
		private bool moreActivityIndicatorVisible;
		private int defaultPadding;
		private int interActivityPadding;
		private int row = -1;
		private int col = -1;
		private int horizontalPadding = 1;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DayUIElement"/> class.
		/// </summary>
		/// <param name="parent"><see cref="UIElement"/> that is the parent of this element.</param>
		/// <param name="date">The <see cref="Infragistics.Win.UltraWinSchedule.Day"/> that this item displays.</param>
		/// <param name="row">The position of the day within the row.</param>
		/// <param name="col">The position of the day within the column.</param>
		/// <param name="position">An enumeration that describes the size and position of the row.</param>
		public DayUIElement(UIElement parent, DateTime date, int row, int col, DaySizeAndPositionInfo position): base(parent)
		{			
			UltraWeekView weekView = (UltraWeekView)this.Control;

			this.date = date;
			this.row = row;
			this.col = col;
			this.position = position;
			this.defaultPadding = weekView.GetDefaultPaddingConst();
			this.interActivityPadding = weekView.GetInterActivityPaddingConst();
            
			if( !weekView.CalendarInfo.IsDateEnabled( this.Date ) )
			{
				this.Enabled = false;
			}
			
		}

		#endregion //Constructor
        
        #region ReInitializeElement

        internal void ReInitializeElement(DateTime date, int row, int col, DaySizeAndPositionInfo position)
        {
            if (this.day != null)
            {
                if (this.date != date)
                {
                    this.day = null;
                }
            }
            this.date = date;
            this.row = row;
            this.col = col;
            this.position = position;
            UltraWeekView weekView = (UltraWeekView)this.Control;

            if (!weekView.CalendarInfo.IsDateEnabled(this.Date))
            {
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
            }
            activityArea = new Rectangle(0, 0, 0, 0);
            moreActivityIndicatorVisible = false;
        }
        #endregion //ReInitializeElement

        #region Public Properties

        #region Date

        /// <summary>
        /// The <see cref="System.DateTime"/> for this <see cref="DayUIElement"/>.
        /// </summary>
        public DateTime Date
		{
			get { return this.date; }
		}

		#endregion //Date

		#region Day

		/// <summary>
		/// The <see cref="Infragistics.Win.UltraWinSchedule.Day"/> for this <see cref="DayUIElement"/>.
		/// </summary>
		public Day Day
		{
			get
			{
				if( this.day == null )
				{
					this.day = ((UltraWeekView)this.Control).CalendarInfo.GetDay( this.date, true );
				}

				return this.day;
			}
		}

		#endregion //Day

        #region GetContext

		/// <summary>
		/// Retrieves the context that matches the specified type.
		/// </summary>
		/// <param name="type">Identifies the type of context object being requested.</param>
		/// <param name="checkParentElements">Identifies if the call should be propagated up to parent elements.</param>
		/// <returns></returns>
		public override object GetContext(System.Type type, bool checkParentElements)
		{
			if (type == typeof(Day))
			{
				return this.Day;
			}
			else if (checkParentElements == true && this.Parent != null )
			{
				return this.Parent.GetContext(type);
			}
			return null;		
		}

		#endregion //GetContext

		#region ContinueDescendantSearch
		/// <summary>
		/// This method determines whether we should continue to look for descendants of this element that match the specified type and have context matching any of the contexts specified.
		/// </summary>
		/// <param name="type">The type of descendants to search for.</param>
		/// <param name="contexts">The contexts that we would like to find descendants for. These correspond to the objects that would be returned by calling the GetContext method for matching element types.</param>
		/// <returns>False if we should stop looking, true if we should continue digging.</returns>
		protected override bool ContinueDescendantSearch(System.Type type, object[] contexts)
		{
			if ( contexts == null )
			{
				return true;
			}
			else
			{
				for (int i = 0; i < contexts.Length; i++)
				{
					if (contexts[i] is DateTime )
					{
						return this.date.Date == ((DateTime)contexts[i]).Date;
					}
					else if (contexts[i] is Day )
					{
						if( this.day != null )
						{
							return (object)this.day == contexts[i];
						}
						return ((Day)contexts[i]).Date == this.date.Date;
					}
				}
					
				return true;
			}
		}

		#endregion //ContinueDescendantSearch

        #region SelectableItem

        /// <summary>
		/// Returns the object that is associated with the item.
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				return this.Day;
			}
		}

		#endregion //SelectableItem

        #region Position

        internal DaySizeAndPositionInfo Position
        {
            get { return this.position; }
        }

		#endregion //Position
        
        #region Column

        internal int Column
        {
            get { return this.col; }
        }

        #endregion //Column
        
        #region Row

        internal int Row
        {
            get { return this.row; }
        }

        #endregion //Row

        #region ActivityArea
        /// <summary>
        /// The <see cref="Rectangle"/> that activity such as appointments, meetings, reminders, etc. are drawn in.
        /// </summary>
        internal Rectangle ActivityArea
		{
			get
			{
				// An area that has already shrunk to zero height but kept its width is not
				// recomputed, so a full day stays full until the rectangle is reset.
				if( this.activityArea.Width == 0 && this.activityArea.Height == 0 )
				{
					UltraWeekView weekView = (UltraWeekView)this.Control;
					DayNumberUIElement dayNumberElem = this.DayNumberUIElement;

					Size dayNumberSize;
					// Before the header element exists, a "Wj" measurement stands in for its
					// height, so the activity area still starts below a header-sized strip.
					if (dayNumberElem != null)
					{
						// Border padding is added twice, once above and once below the header, to
						// keep activity clear of its frame.
						dayNumberSize = new Size(dayNumberElem.Rect.Width, 
							dayNumberElem.Rect.Height + weekView.GetDayNumberBorderPaddingConst() * 2);
					}
					else
					{
						dayNumberSize = weekView.MeasureString("Wj", this);
					}

					// Example: a cell 100 high inside its borders with a 20-high header leaves an
					// activity area 80 high, starting 20 below the top.
					this.activityArea = new Rectangle( this.RectInsideBorders.Left, this.RectInsideBorders.Top + dayNumberSize.Height, this.RectInsideBorders.Width, this.RectInsideBorders.Height - dayNumberSize.Height );
				}

				return this.activityArea;
			}
		}
		#endregion //ActivityArea
        
        #region MoreActivityIndicatorVisible

        /// <summary>
        /// Gets/sets if this day has more activity that can not be displayed because of size constraints.
        /// </summary>
        public bool MoreActivityIndicatorVisible
        {
            get { return this.moreActivityIndicatorVisible; }
            set { this.moreActivityIndicatorVisible = value; }
        }

        #endregion //MoreActivityIndicatorVisible
        
        #endregion //Public Properties

        #region Internal Properties

        #region DecreaseActivityAreaHeight
        internal void DecreaseActivityAreaHeight(int amount)
		{
			// Clamping keeps the height from going negative. Once the area is used up, its top
			// sits at the old bottom and later items see height 0 and raise the more-activity
			// flag.
			if( amount >= this.ActivityArea.Height )
			{
				this.activityArea = new Rectangle(this.activityArea.Left, this.activityArea.Bottom, this.activityArea.Width, 0);
			}
			else
			{
				this.activityArea = new Rectangle(this.activityArea.Left, this.activityArea.Top + amount, this.activityArea.Width, this.activityArea.Height - amount );
			}
		}
		#endregion //DecreaseActivityAreaHeight
        #endregion //Internal Properties

        #region Protected Properties

        #region BorderStyle
		
		/// <summary>
		/// Returns the border style that will be used to draw the borders for this day.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraWeekView weekView = (UltraWeekView)this.Control;
				return weekView.GetResolvedBorderStyleDay();
			}
		}
        #endregion //BorderStyle
        
        #region IBorderSides
        /// <summary>
        /// Indicates which portion of this <see cref="DayUIElement"/> will have a visible border. For a <see cref="DayUIElement"/>, 
        /// border sides are dependent on the position of the day within the column.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                UIElementBorderStyle borderStyle = this.BorderStyle;
                if (UIElementBorderStyle.None == borderStyle)
                {
                    return default(Border3DSide);
                }
                else
                {
                    return this.GetBorderSides();
                }
            }
        }
        #endregion //IBorderSides

        #region ClipChildren
        /// <summary>
        /// Returns true
        /// </summary>
        protected override bool ClipChildren
        {
            get
            {
                return true;
            }
        }
        #endregion //ClipChildren
        #endregion //Protected Properties

        #region Methods
        #region Public Methods

        #region PositionChildElements
        /// <summary>
        /// Positions all ChildElements.
        /// </summary>
        protected override void PositionChildElements()
		{
            // The activity area is reset first so this layout pass measures from a fresh
            // header-sized rectangle rather than from what the last pass left over.
            this.activityArea = new Rectangle( 0, 0, 0, 0 );
            this.moreActivityIndicatorVisible = false;

			UltraWeekView weekView = (UltraWeekView)this.Control;
			// Old children are kept only so the header element can be reused. Every activity
			// element is rebuilt from scratch below.
			UIElementsCollection oldElements = this.childElementsCollection;
            if (this.childElementsCollection != null)
            {
                this.childElementsCollection = null;
            }

			// "Wj" gives a sample with both a tall capital and a descender, so the header height
			// fits any digits or month text.
			Size dayNumberSize = weekView.MeasureString("Wj", this);
			dayNumberSize.Height += weekView.GetDayNumberHeightPaddingConst() + weekView.GetDayNumberBorderPaddingConst();
            int imageHeight = this.GetImageHeight();

            // The header grows to fit the header image when that is taller than the text.
            dayNumberSize = new Size(dayNumberSize.Width, Math.Max(imageHeight, dayNumberSize.Height));
            Rectangle dayNumberRect = new Rectangle(
				RectInsideBorders.Left + weekView.GetDayNumberBorderPaddingConst(),
				RectInsideBorders.Top + weekView.GetDayNumberBorderPaddingConst(), 
                RectInsideBorders.Width - (weekView.GetDayNumberBorderPaddingConst() * 2),
				dayNumberSize.Height + weekView.GetDayNumberHeightPaddingConst() + weekView.GetDayNumberBorderPaddingConst());
			
			// The header is created before any activity is added, because ActivityArea reads its
			// height to place the first item.
			string displayString = GetDisplayString();
            CreateDayNumberUIElement(oldElements, dayNumberRect, displayString);



			// Don't draw any activities if it should only be shown when the day becomes active.
			if( !weekView.CalendarInfo.DoesDateRangeHaveVisibleActivity( this.Date ) )
			{
				return;
			}

			// Don't draw any activities if the desired style is None.
			if ( weekView.ActivityDisplayStyle == ActivityDisplayStyleEnum.None )
			{
				return;
			}

			// The display style is a flag set, so holidays, appointments and notes can be turned
			// on in any combination.
			bool drawAppointments = false;
			bool drawNotes = false;
			bool drawHolidays = false;

			if( ( weekView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) != 0 )
			{
				drawHolidays = true;
			}

			if( ( weekView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) != 0 )
			{
				drawAppointments = true;
			}

			if( ( weekView.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes ) != 0 )
			{
				drawNotes = true;
			}

            // Passing false means no Day is created here. When none exists, every activity loop
            // below is skipped.
            Day day = weekView.CalendarInfo.GetDay(this.Date, false);

            // The order of the three loops sets the stacking order: holidays first, then
            // appointments, then notes. Each one takes space from the top of what is left.
            Holiday holiday = null;
			if( day != null && weekView.CalendarInfo.Holidays.Count > 0 && drawHolidays )
			{

				for(int i = 0; i < weekView.CalendarInfo.Holidays.Count; i++)
				{
					holiday = weekView.CalendarInfo.Holidays[i];
					AddHolidayUIElement(holiday);
				}

			}

            Appointment appointment = null;
            if (day != null && weekView.CalendarInfo.Appointments.Count > 0 && drawAppointments)
            {

                for (int i = 0; i < weekView.CalendarInfo.Appointments.Count; i++)
                {
                    appointment = weekView.CalendarInfo.Appointments[i];
                    AddAppointmentUIElement(appointment);
                }

            }

            Note note = null;
            if (day != null && weekView.CalendarInfo.Notes.Count > 0 && drawNotes)
                {

                    for (int i = 0; i < weekView.CalendarInfo.Notes.Count; i++)
                    {
                        note = weekView.CalendarInfo.Notes[i];
                        AddNoteUIElement(note);
                    }

                }

            // The marker is added to the parent rather than to this cell, so the parent is
            // invalidated to have it drawn.
            if (this.MoreActivityIndicatorVisible)
			{
                this.AddMoreActivityUIElement();
                this.Parent.Invalidate();
			}
        }
        #endregion //PositionChildElements

        #region InitAppearance
        /// <summary>
		/// Gets the appearance to be used when drawing the <see cref="DayUIElement"/>.
		/// </summary>
        /// <param name="appearance">The <see cref="AppearanceData"/> for this element.</param>
		/// <param name="requestedProps">The <see cref="AppearancePropFlags"/> to be resolved.</param>

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraWeekView parent = (UltraWeekView)this.Control;
            
            parent.ResolveDayAppearance(this.Date, ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance
        #endregion //Public Methods

        #region Private Methods
        #region GetDisplayString

        /// <summary>
        /// Returns the <see cref="System.String"/> that should be displayed in the day header.
        /// </summary>
        /// <returns></returns>
        private string GetDisplayString()
		{
            UltraWeekView weekView = (UltraWeekView)this.Control;

            string displayString = string.Empty;
			// Auto picks the longest format that fits the cell width. A bare "d" format is shown
			// as the day number alone.
			if( weekView.DayDisplayStyle == DayDisplayStyleEnum.Auto )
			{
				string format = GetFormatString();
				if( format.Equals("d") )
				{
					displayString = this.Date.Day.ToString();
				}
				else
				{
					// DateTime.ToString treats a one-character format as a standard format
					// specifier, which is why the single "d" case above is handled on its own.
					displayString = this.Date.ToString(format);
				}
				
				return displayString;
			}
			else if( weekView.DayDisplayStyle == DayDisplayStyleEnum.Full )
			{
                string formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                UltraScheduleControlBase.StripYearPortionFromFormatString( ref formatString);
                UltraScheduleControlBase.CleanFormatString( ref formatString );
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return this.Date.ToString(formatString);

			}
			else if( weekView.DayDisplayStyle == DayDisplayStyleEnum.Medium )
			{
                string formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                UltraScheduleControlBase.StripYearPortionFromFormatString(ref formatString);
                UltraScheduleControlBase.CleanFormatString(ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                // Medium shortens the long month and weekday names to abbreviations and trims
                // stray literals after each replacement.
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM","MMM", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return this.Date.ToString(formatString);
			}
			else if( weekView.DayDisplayStyle == DayDisplayStyleEnum.Short )
			{
                string formatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
                UltraScheduleControlBase.StripYearPortionFromFormatString( ref formatString);
                UltraScheduleControlBase.CleanFormatString( ref formatString );
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                // Short drops the month entirely, abbreviates the weekday, and removes commas and
                // doubled spaces left behind.
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M", string.Empty, ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref formatString);
                UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",", string.Empty, ref formatString);
                UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  ", " ", ref formatString);
                weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref formatString );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
				return this.Date.ToString(formatString);
			}

			// Any other display style gives an empty header.
			return displayString;
		}
		#endregion //GetDisplayString
        #region GetFormatString

        /// <summary>
        /// Returns the format string that will be used to retrieve the string
        /// that will be displayed for the day.
        /// </summary>
        private string GetFormatString()
		{
			// Tries three formats, from longest to shortest, and returns the first one whose
			// rendered text plus defaultPadding fits inside the cell width.
			UltraWeekView weekView = this.Control as UltraWeekView;
			string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
            UltraScheduleControlBase.StripYearPortionFromFormatString( ref format);
            string currFormat = string.Empty;

            UltraScheduleControlBase.CleanFormatString( ref format );
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
            // Only the copy gets the weekday and month descriptions applied for measuring, so the
            // next shortening step still works on the plain pattern.
            currFormat = format;
			weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref currFormat );
			weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref currFormat );

			string displayString = this.Date.ToString(currFormat);

			Size dayStringSize = weekView.MeasureString(displayString, this);
			if( dayStringSize.Width + defaultPadding <= this.RectInsideBorders.Width )
			{
				weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref format );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref format );
				return format;
			}

			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM","MMM", ref format);
            UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
            currFormat = format;
			weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref currFormat );
			weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref currFormat );
			displayString = this.Date.ToString(currFormat);
			dayStringSize = weekView.MeasureString(displayString, this);
			if( dayStringSize.Width + defaultPadding <= this.RectInsideBorders.Width )
			{
				weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref format );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref format );
				return format;
			}

			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("M", string.Empty, ref format);
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("dddd", "ddd", ref format);
			UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref format );
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(",", string.Empty, ref format);
			UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("  ", " ", ref format);
			currFormat = format;
            weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref currFormat );
			weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref currFormat );
			displayString = this.Date.ToString(currFormat);
			dayStringSize = weekView.MeasureString(displayString, this);
			if( dayStringSize.Width + defaultPadding <= this.RectInsideBorders.Width )
			{
				weekView.ApplyDayOfWeekDescriptionToFormatString( this.Date, ref format );
				weekView.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref format );
				return format;
			}

			// When even the shortest format does not fit, it is still returned without its
			// descriptions applied.
			return format;

		}
		#endregion //GetFormatString

		#region GetBorderSides
		private Border3DSide GetBorderSides()
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			WeekAreaUIElement weekAreaElement = (WeekAreaUIElement)this.Parent;



			Border3DSide sides = Border3DSide.All;


			if( weekView.BorderStyle == UIElementBorderStyle.None )
			{
                // With no control border, only the last column keeps a right edge, so adjacent
                // cells never draw the same line twice.
                if (this.col != weekAreaElement.GetNumberOfColumns()-1)
                {
                    sides &= ~Border3DSide.Right;
                }
                // A cell in the top half of a split row drops its bottom edge so it does not draw
                // a line through the shared row.
                if (this.row != weekAreaElement.GetNumberOfRows()-1 || this.Position == DaySizeAndPositionInfo.TopHalfOfRow)
				{
					sides &= ~Border3DSide.Bottom;
				}
				
				return sides;
			}
			else
			{
				// With a control border and merging allowed, each cell draws only its left and top
				// edges. The first column and first row also drop those, since the control border
				// already covers them.
				if( !weekAreaElement.CanMergeAdjacentBorders() )
				{
					return sides;
				}

				if( this.col == 0 )
				{
					sides &= ~Border3DSide.Left;

				}


				if( this.row == 0 )
				{
					sides &= ~Border3DSide.Top;
				}

				sides &= ~Border3DSide.Right;
				sides &= ~Border3DSide.Bottom;

				return sides;
			}
		}
		#endregion //GetBorderSides
        #region CreateDayNumberUIElement
        /// <summary>
        /// Creates the day number element for this element.
        /// </summary>
        /// <param name="oldElements">The collection to look for an existing element.</param>
        /// <param name="rect">The rect of the day number element.</param>
        /// <param name="displayString">The text to display for the day number element.</param>
        private void CreateDayNumberUIElement(UIElementsCollection oldElements, Rectangle rect, string displayString)
        {
            // An existing header element is reused and only its text is reset, rather than a new
            // one being built on each layout.
            DayNumberUIElement dayNumberElement = (DayNumberUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DayNumberUIElement), true);
            if (dayNumberElement == null)
            {
                dayNumberElement = new DayNumberUIElement(this, displayString);
            }
            else
            {
                dayNumberElement.ReInitializeElement(displayString);
            }
            dayNumberElement.Rect = rect;
            this.ChildElements.Add(dayNumberElement);
            UltraWeekView weekView = (UltraWeekView)this.Control;
            // The enabled state is refreshed on every layout, so a date that becomes disabled or
            // enabled later is shown correctly.
            if (!weekView.CalendarInfo.IsDateEnabled(this.Date))
            {
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
            }

        }
        #endregion //CreateDayNumberUIElement
        #region AddHolidayUIElement
        /// <summary>
        /// Adds a <see cref="MultiDayHolidayUIElement"/> or <see cref="SingleDayHolidayUIElement"/> for the specified <see cref="Holiday"/> to the <see cref="DayUIElement"/>
        /// </summary>
        /// <param name="holiday">The <see cref="Holiday"/> that will be added to this <see cref="DayUIElement"/>.</param>
        private void AddHolidayUIElement(Holiday holiday)
		{
			// No reason to create a new UIElement to display this holiday because it already exists.
			if( this.ElementAlreadyExists( holiday ) )
			{
				return;
			}

			// Nothing to draw because the day falls outside fo the date range for this holiday.
			if( !this.DoesActivityIncludeThisDay( holiday ) )
			{
				return;
			}

            // Do not want to display hidden holidays
            if (!holiday.Visible)
            {
                return;
            }

			UltraWeekView weekView = (UltraWeekView)this.Control;

			if( weekView.IsMultiDayHoliday( holiday ) )
			{
				AddMultiDayHolidayUIElement( holiday );
			}
			else
			{
				AddSingleDayHolidayUIElement( holiday );
			}
		}
		#endregion //AddHolidayUIElement
		#region AddAppointmentUIElement
		private void AddAppointmentUIElement(Appointment appointment)
		{
			// No reason to create a new UIElement to display this appointment because it already exists.
			if( this.ElementAlreadyExists( appointment ) )
			{
				return;
			}

			// Nothing to draw because the day falls outside fo the date range for this appointment.
			if( !this.DoesActivityIncludeThisDay( appointment ) )
			{
				return;
			}

            // Do not want to display hidden appointments
            if (!appointment.Visible)
            {
                return;
            }

			UltraWeekView weekView = (UltraWeekView)this.Control;
		
			if( weekView.IsMultiDayAppointment( appointment ) )
			{
				AddMultiDayAppointmentUIElement( appointment );
			}
			else
			{
				AddSingleDayAppointmentUIElement( appointment );
			}
		}
		#endregion //AddAppointmentUIElement
		#region AddNoteUIElement
		private void AddNoteUIElement(Note note)
		{
			// No reason to create a new UIElement to display this note because it already exists.
			if( this.ElementAlreadyExists( note ) )
			{
				return;
			}

			// Nothing to draw because the day falls outside fo the date range for this note.
			if( !this.DoesActivityIncludeThisDay( note ) )
			{
				return;
			}

            // Do not want to display hidden notes
            if (!note.Visible)
            {
                return;
            }

			UltraWeekView weekView = (UltraWeekView)this.Control;
		
			int rectHeight = weekView.GetNoteRectHeight( note );
			
			// An item that does not fit is skipped, not clipped, and only sets the flag. Smaller
			// items that come after it may still fit below.
			if( rectHeight > this.ActivityArea.Height )
			{
				this.MoreActivityIndicatorVisible = true;
			}
			else
			{
                NoteUIElement noteElement = new NoteUIElement(this, note);
				Rectangle noteRect = new Rectangle (this.ActivityArea.Left, this.ActivityArea.Top,
					this.ActivityArea.Width, rectHeight);
				// Each item is inset horizontally by defaultPadding on both sides. For example,
				// 100 wide with padding 2 gives an item 96 wide.
				noteRect.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
				noteElement.Rect = noteRect;
				this.ChildElements.Add( noteElement );
                // The next item starts below this one plus the gap between items.
                this.DecreaseActivityAreaHeight( rectHeight + this.interActivityPadding );
			}

		}
		#endregion //AddNoteUIElement
		#region AddMultiDayHolidayUIElement
		private void AddMultiDayHolidayUIElement(Holiday holiday)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;

			int rectHeight = weekView.GetHolidayRectHeight(holiday);

			if (rectHeight > this.ActivityArea.Height)
			{
				this.MoreActivityIndicatorVisible = true;
			}
			else
			{
                MultiDayHolidayUIElement multiHolidayElement;
				DateTime holidayDate = weekView.RemoveTime(holiday.StartDate);
				DateTime holidayEnd = weekView.RemoveTime(holiday.EndDate);
				DateTime thisDay = weekView.RemoveTime(this.Date);

				bool startOfMultiDayHoliday = false;
				bool endOfMultiDayHoliday = false;


				// These compare against this.Date, not thisDay, so a Date that carries a time
				// never matches a start or end day.
				if (holidayDate == this.Date)
				{
					startOfMultiDayHoliday = true;
				}
				if (holidayEnd == this.Date)
				{
					endOfMultiDayHoliday = true;
				}

				if (startOfMultiDayHoliday == true && endOfMultiDayHoliday == true)
				{
					multiHolidayElement = new MultiDayHolidayUIElement(this, holiday, true, true);
				}
				else if (startOfMultiDayHoliday == true)
				{
					multiHolidayElement = new MultiDayHolidayUIElement(this, holiday, true, false);
				}
				else if (endOfMultiDayHoliday == true)
				{
					multiHolidayElement = new MultiDayHolidayUIElement(this, holiday, false, true);
				}
				else
				{
					// This multi day holiday is neither the start nor the end of the holiday so we don't want to display
					// the day part of it.  A form of this condition will be true every time except for
					// the start and end dates of the holiday.
					multiHolidayElement = new MultiDayHolidayUIElement(this, holiday, false, false);
				}

                Rectangle multiHolidayRect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top,
                    this.ActivityArea.Width, rectHeight);
                multiHolidayRect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
                multiHolidayElement.Rect = multiHolidayRect;
                this.ChildElements.Add(multiHolidayElement);
                this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
			}
		}
		#endregion //AddMultiDayHolidayUIElement
		#region AddSingleDayHolidayUIElement
		private void AddSingleDayHolidayUIElement(Holiday holiday)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			int rectHeight = weekView.GetHolidayRectHeight(holiday);
			if (rectHeight > this.ActivityArea.Height)
			{
				this.MoreActivityIndicatorVisible = true;
			}
			else
			{
                SingleDayHolidayUIElement singleHolidayElement = new SingleDayHolidayUIElement(this, holiday);
                Rectangle singleHolidayRect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top,
                    this.ActivityArea.Width, rectHeight);
                singleHolidayRect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
                singleHolidayElement.Rect = singleHolidayRect;
                this.ChildElements.Add(singleHolidayElement);
                this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
			}
		}
		#endregion //AddSingleDayHolidayUIElement
		#region AddMultiDayAppointmentUIElement
		private void AddMultiDayAppointmentUIElement(Appointment appointment)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;
			int rectHeight = weekView.GetAppointmentRectHeight(appointment);
			
			if (rectHeight > this.ActivityArea.Height)
			{
				this.MoreActivityIndicatorVisible = true;
			}
			else
			{
                MultiDayAppointmentUIElement multiApptElement;
				DateTime appointmentDate = weekView.RemoveTime(appointment.StartDateTime);
				DateTime appointmentEnd = weekView.RemoveTime(appointment.EndDateTime);
				DateTime thisDay = weekView.RemoveTime(this.Date);

				//decrement appointment end date, if it ends at exactly midnight. In that case, it doesn't really belonged the day it's ending on.
				//only decrement if it crossed midnight otherwise the day occurence will have no height.
				if(appointment.EndDateTime == appointment.EndDateTime.Date && appointmentDate != appointmentEnd )
					appointmentEnd = appointmentEnd.AddDays(-1);

				bool startOfMultiDayAppointment = false;
				bool endOfMultiDayAppointment = false;


				if (appointmentDate == this.Date)
				{
					startOfMultiDayAppointment = true;
				}
				if (appointmentEnd == this.Date)
				{
					endOfMultiDayAppointment = true;
				}

				if (startOfMultiDayAppointment == true && endOfMultiDayAppointment == true)
				{
					multiApptElement = new MultiDayAppointmentUIElement(this, appointment, true, true);
				}
				else if (startOfMultiDayAppointment == true)
				{
					multiApptElement = new MultiDayAppointmentUIElement(this, appointment, true, false);
				}
				else if (endOfMultiDayAppointment == true)
				{
					multiApptElement = new MultiDayAppointmentUIElement(this, appointment, false, true);
				}
				else
				{
					// This multi day appointment is neither the start nor the end of the appointment so we don't want to display
					// the day part of it.  A form of this condition will be true every time except for
					// the start and end dates of the appointment.
					multiApptElement = new MultiDayAppointmentUIElement(this, appointment, false, false);
				}
                Rectangle multiApptRect = new Rectangle(this.ActivityArea.Left, this.ActivityArea.Top,
                    this.ActivityArea.Width, rectHeight);
                multiApptRect.Inflate(this.defaultPadding * -1 * this.horizontalPadding, 0);
                multiApptElement.Rect = multiApptRect;
                this.ChildElements.Add(multiApptElement);
                this.DecreaseActivityAreaHeight(rectHeight + this.interActivityPadding);
			}

		}
		#endregion //AddMultiDayAppointmentUIElement
		#region AddSingleDayAppointmentUIElement
		private void AddSingleDayAppointmentUIElement(Appointment appointment)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;

			int rectHeight = weekView.GetAppointmentRectHeight(appointment);
			
			if (rectHeight > this.ActivityArea.Height)
			{
				this.MoreActivityIndicatorVisible = true;
			}
			else
			{
                SingleDayAppointmentUIElement appointmentElement = new SingleDayAppointmentUIElement( this, appointment );
				Rectangle appointmentRect = new Rectangle (this.ActivityArea.Left, this.ActivityArea.Top,
					this.ActivityArea.Width, rectHeight);
				appointmentRect.Inflate( this.defaultPadding * -1 * this.horizontalPadding, 0 );
				appointmentElement.Rect = appointmentRect;
				this.ChildElements.Add(appointmentElement);
                this.DecreaseActivityAreaHeight( rectHeight + this.interActivityPadding );
			}
		}
		#endregion //AddSingleDayAppointmentUIElement
		#region DoesActivityIncludeThisDay
		/// <summary>
		/// Returns a value indicating whether the date range of the specified object matches the current date.
		/// </summary>
		/// <param name="activity">The object whose
		/// date range is to be compared.</param>
		/// <returns><b>True</b> if the date range of the specified object matches the current date, 
		/// otherwise <b>false</b>.</returns>
		private bool DoesActivityIncludeThisDay(object activity)
		{
			UltraWeekView weekView = (UltraWeekView)this.Control;

			DateTime thisDay = weekView.RemoveTime(this.Date);

			if (activity is Holiday)
			{
				Holiday hol = activity as Holiday;
				if (thisDay >= hol.StartDate && thisDay <= hol.EndDate)
					return true;
				else
					return false;
			}

			if (activity is Appointment)
			{
				Appointment appt = activity as Appointment;
				// This compares the date with no time against the full end time. It matches only
				// when the appointment ends exactly at midnight on this day. Such an appointment
				// is left out of this day unless it starts at that same moment.
				if (thisDay == appt.EndDateTime)
                {
                    if (appt.EndDateTime == appt.EndDateTime.Date && appt.StartDateTime != appt.EndDateTime)
                        return false;
                }

				// A holiday's range is compared as stored, while an appointment's start and end
				// have their time removed, so the whole start and end days are included.
				if (thisDay >= weekView.RemoveTime(appt.StartDateTime) && thisDay <= weekView.RemoveTime( appt.EndDateTime))
					return true;
				else
					return false;
			}

			if (activity is Note)
			{
				Note note = activity as Note;
				if(weekView.RemoveTime(note.Date) == thisDay)
					return true;
				else
					return false;
			}

			return false;
		}
		#endregion //DoesActivityIncludeThisDay
		#region AddMoreActivityUIElement
		/// <summary>
		/// Adds an <see cref="MoreActivityIndicatorUIElement"/> to the <see cref="DayUIElement"/>.
		/// </summary>
		internal void AddMoreActivityUIElement()
		{
			// The marker lives in the parent's collection and is keyed by date, so this check
			// allows at most one marker per day even over repeated layout passes.
			foreach (UIElement element in this.Parent.ChildElements)
			{
				if (element is MoreActivityIndicatorUIElement)
				{
					MoreActivityIndicatorUIElement mav = element as MoreActivityIndicatorUIElement;
					if (mav.Date.Date == this.Date.Date)
						return;
				}
			}
			MoreActivityIndicatorUIElement more = new MoreActivityIndicatorUIElement(this.Parent, this.Date);
			this.Parent.ChildElements.Add(more);
		}
		#endregion //AddMoreActivityUIElement
        #region GetDayNumberUIElement
        private DayNumberUIElement GetDayNumberUIElement()
        {
            foreach (UIElement elem in this.ChildElements)
            {
                if (elem is DayNumberUIElement)
                {
                    return elem as DayNumberUIElement;
                }
            }
            return null;
        }
        #endregion //GetDayNumberUIElement
        #region GetImageHeight
        private int GetImageHeight()
        {
            // Returns 0 when the control is not a week view or no header image is resolved, so the
            // header height then comes from the text alone.
            UltraWeekView weekView = this.Control as UltraWeekView;
            if (weekView == null)
            {
                return 0;
            }
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags resolveFlags = AppearancePropFlags.Image;
            weekView.ResolveDayHeaderAppearance(this.Date, ref appearance, ref resolveFlags);

            System.Drawing.Image image = appearance.Image as System.Drawing.Image;

            if (image == null)
            {
                return 0;
            }
            
            return image.Height;
        }
        #endregion //GetImageHeight
        #endregion //Private Methods
        #endregion //Methods

        #region Properties
        /// <summary>
        /// The <see cref="DayNumberUIElement"/> associated with <b>this</b> <see cref="DayUIElement"/>.
        /// </summary>
        private DayNumberUIElement DayNumberUIElement
        {
            get 
            {
                DayNumberUIElement dayNumberUIElem = this.GetDescendant(typeof(DayNumberUIElement)) as DayNumberUIElement;
                return dayNumberUIElem;   
            }
        }
        #endregion //Properties
        #region ElementAlreadyExists
        private bool ElementAlreadyExists(object context)
        {
            // Anything that is not a holiday, appointment or note is never treated as already
            // present.
            if (!(context is Appointment) && !(context is Holiday) && !(context is Note))
            {
                return false;
            }
            if (context is Holiday)
            {
                Holiday hol = context as Holiday;
                if (this.GetDescendant(typeof(SingleDayHolidayUIElement), hol) != null)
                {
                    return true;
                }
                if (this.GetDescendant(typeof(MultiDayHolidayUIElement), hol) != null)
                {
                    return true;
                }
                return false;
            }
            if (context is Appointment)
            {
                Appointment appt = context as Appointment;
                if (this.GetDescendant(typeof(SingleDayAppointmentUIElement), appt) != null)
                {
                    return true;
                }
                if (this.GetDescendant(typeof(MultiDayAppointmentUIElement), appt) != null)
                {
                    return true;
                }
                return false;
            }
            Note note = context as Note;
            if (this.GetDescendant(typeof(NoteUIElement), note) != null)
            {
                return true;
            }
            return false;
        }
        #endregion //ElementAlreadyExists
	}

    #endregion //DayUIElement Class
}
