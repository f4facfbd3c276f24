using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle
	/// </summary>	
	[Designer(typeof(UltraControlDesigner))]
	[ToolboxBitmap(typeof(UltraMonthViewSingle))]
	[DefaultProperty("Name")]
	[DefaultEvent("Click")]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class UltraMonthViewSingle : UltraMonthViewSingleBase, IUltraLicensedComponent
	{
		/// <summary>
		/// Initializes a new instance of UltraMonthViewSingle class.
		/// </summary>
		public UltraMonthViewSingle() : base()
		{
			// A missing license file is only traced; the control is still created.
			try
			{
				License lic = LicenseManager.Validate( typeof( UltraMonthViewSingle ), this );
				this.license = lic as UltraLicense;
			}
			catch( System.IO.FileNotFoundException ex )
			{
				Act.Shared.Diagnostics.Trace.WriteLine( ex, (Act.Shared.Diagnostics.TraceCategory)92, System.Diagnostics.TraceLevel.Info );
			}
			
			// The main element has to exist before the size is set, because layout and painting go
			// through it.
			mainElement = new UltraMonthViewSingleUIElement (this);
			this.SetBoundsCore(0, 0, 300, 225, BoundsSpecified.All);
		}

		/// <summary>
		/// Gets or sets whether auto calculates the number of visible weeks
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Always )]
		public bool AutoCalcVisibleWeeks
		{
			get{ return this.autoCalcVisibleWeeks;}
			set{ this.autoCalcVisibleWeeks = value;}
		}

		private bool autoCalcVisibleWeeks = false;

		/// <summary>
		/// Occurs when a DayOfWeekHeader is clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_E_DayOfWeekHeaderClicked")]
		public event DayOfWeekHeaderClickedEventHandler DayOfWeekHeaderClicked;

		/// <summary>
		/// Raises the DayOfWeekHeaderClicked event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected internal virtual void OnDayOfWeekHeaderClicked( DayOfWeekHeaderClickedEventArgs e )
		{
			if ( this.DayOfWeekHeaderClicked == null )
				return;

			if ( !this.EventManager.CanFireEvent( UltraMonthViewSingleEventIds.DayOfWeekHeaderClicked ) )
				return;

			// The in-progress count is reduced in finally, so it stays correct when a handler
			// throws. CanFireEvent relies on that count.
			this.EventManager.IncrementInProgress( UltraMonthViewSingleEventIds.DayOfWeekHeaderClicked );

			try
			{
				this.DayOfWeekHeaderClicked( this, e );
			}
			finally
			{
				this.EventManager.DecrementInProgress( UltraMonthViewSingleEventIds.DayOfWeekHeaderClicked );
			}
		}

		/// <summary>
		/// Returns the last date that is visible.
		/// </summary>
		public DateTime LastVisibleDay
		{
			get
			{
				System.DateTime firstDate = this.GetFirstVisibleDayAsDateTime();
				// When AutoCalcVisibleWeeks is on, the 5-or-6 count from the month layout is used
				// in place of the VisibleWeeks property.
				int weeks = this.AutoCalcVisibleWeeks ? this.CalculatedNumberOfVisibleWeeks() : this.VisibleWeeks;

				// The end of the range is one minute before midnight after the last week. Example:
				// a first day of Jan 1 00:00 with 5 weeks gives Feb 4 23:59. A day compared
				// against this value is inside the range for its whole date.
				return firstDate.AddDays( weeks * 7 ).AddMinutes( -1 );
			}
		}

		/// <summary>
		/// Calculates the number of weeks needed to show the month that starts at
		/// or follows the first visible day.
		/// </summary>
		/// <returns>5 or 6.</returns>
		internal int CalculatedNumberOfVisibleWeeks()
		{
			System.DateTime firstDate = this.GetFirstVisibleDayAsDateTime();
			bool isCompressed = this.WeekendDisplayStyle == WeekendDisplayStyleEnum.Compressed;
			// Day > 1 means the first visible day is in the month before the one being laid out.
			// The first visible day is found by walking back from the 1st of a month to the first
			// shown weekday.
			bool startsInPreviousMonth = firstDate.Day > 1;

			// When the first visible day is not the 1st, the days left in that earlier month count
			// as leading slots. The month that counts as core is the next one, which starts the
			// day after that month's last date.
			int leadingSlots = startsInPreviousMonth ? this.LeadingDaySlots( firstDate, isCompressed ) : 0;
			System.DateTime coreMonthStart = startsInPreviousMonth ? this.LastDateInMonth( firstDate ).AddDays( 1 ) : firstDate;

			// The result depends only on slot counts. Where the core month ends within its last
			// week is not considered, so the answer is always 5 or 6.
			int totalSlots = leadingSlots + this.CoreMonthDaySlots( coreMonthStart, isCompressed );
			int slotsPerWeek = isCompressed ? 6 : 7;

			// Full style uses seven slots per week; Compressed uses six, because Saturday and
			// Sunday share one cell. So five weeks hold 35 slots in Full style and 30 in
			// Compressed style. Example in Full style: the first visible day is the 28th of a
			// 31-day month, so there are 4 leading slots. The following month has 31 days, which
			// gives 35 slots, so 5 weeks are enough; with 32 slots or more in Compressed style it
			// would be 6.
			if ( slotsPerWeek * 5 >= totalSlots )
				return 5;

			return 6;
		}

		private int LeadingDaySlots( System.DateTime firstVisDate, bool isCompressed )
		{
			System.DateTime lastDate = this.LastDateInMonth( firstVisDate );
			// Counts the first visible day and the month's last day inclusively. Example: from the
			// 28th to the 31st gives 31 - 28 + 1 = 4 days.
			int days = lastDate.Day - firstVisDate.Day + 1;

			// In Compressed style each Sunday shares a cell with the Saturday before it, so every
			// Sunday in the range takes away one slot.
			return isCompressed ? days - this.SundayAdj( firstVisDate ) : days;
		}

		private int CoreMonthDaySlots( System.DateTime startOfCoreMonth, bool isCompressed )
		{
			int days = System.DateTime.DaysInMonth( startOfCoreMonth.Year, startOfCoreMonth.Month );

			// Same rule as the leading slots: each Sunday in the month is dropped in Compressed
			// style. Example: a 31-day month with 5 Sundays uses 26 slots.
			return isCompressed ? days - this.SundayAdj( startOfCoreMonth ) : days;
		}

		private int SundayAdj( System.DateTime start )
		{
			int sundays = 0;
			System.DateTime lastDate = this.LastDateInMonth( start );

			// A range that starts on the month's last day counts as having no Sunday, even when
			// that day is a Sunday. A one-day leading range therefore always keeps its single
			// slot.
			if ( start.Date == lastDate.Date )
				return 0;

			// Counts the Sundays from the start date through the last day of the same month, both
			// ends included.
			while ( start.Date <= lastDate.Date )
			{
				if ( start.DayOfWeek == System.DayOfWeek.Sunday )
					sundays++;

				start = start.AddDays( 1 );
			}

			return sundays;
		}

		private System.DateTime LastDateInMonth( System.DateTime date )
		{
			// Builds the month's last day at midnight, so callers must compare dates with .Date or
			// Day, not with full timestamps.
			return new System.DateTime( date.Year, date.Month, System.DateTime.DaysInMonth( date.Year, date.Month ) );
		}

		/// <summary>
		/// This property has been deprecated.  About is used at design time only, not at run time.
		/// </summary>
        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraMonthViewSingle_P_About")]
        [LocalizedCategory("LC_Design")]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor)), EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [ParenthesizePropertyName ( true )]
        public object About
        {
            get { return null; }
        }

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}



		/// <summary>
		/// The default style of border drawn around each day of month header cell.
		/// Default value is UIElementBorderStyle.Default.
		/// </summary>
		private const UIElementBorderStyle defaultBorderStyleDayOfWeekHeader = UIElementBorderStyle.Default;

		/// <summary>
		/// The default style of border drawn around each week header cell.
		/// Default value is UIElementBorderStyle.Default.
		/// </summary>
		private const UIElementBorderStyle defaultBorderStyleWeekNumber = UIElementBorderStyle.Default;

		/// <summary>
		/// The default day-of-week header display style.
		/// Default value is DayDisplayStyleEnum.Auto.
		/// </summary>
		private const DayDisplayStyleEnum defaultDayOfWeekHeaderDisplayStyle = DayDisplayStyleEnum.Auto;

		/// <summary>
		/// True if the row of day-of-week headers at the top of the view is visible.
		/// Default for property DayOfWeekHeadersVisible is true.
		/// </summary>
		private const bool defaultDayOfWeekHeadersVisible = true;             

		private bool dayOfWeekHeadersVisible = defaultDayOfWeekHeadersVisible;

		/// <summary>
		/// Must start true: firstVisibleDay is default(DateTime) until the first call to
		/// GetFirstVisibleDayAsDateTime computes it from the active day.
		/// </summary>
		private bool recalcFirstVisibleDay = true;     //This should be true initially.

		/// <summary>
		/// Number of weeks to be moved when a Large scroll operation is performed.
		/// Default value is 5.
		/// </summary>
		private const int defaultScrollChangeLarge = 5;

		private int scrollChangeLarge = defaultScrollChangeLarge;

		/// <summary>
		/// The default number of weeks of days to be shown in the monthview.
		/// </summary>
		private const int defaultVisibleWeeks = 5;
		private int visibleWeeks = defaultVisibleWeeks;

		/// <summary>
		/// 
		/// Default value is WeekendDisplayStyleEnum.Compressed.
		/// </summary>
		private const WeekendDisplayStyleEnum defaultWeekendDisplayStyle = WeekendDisplayStyleEnum.Compressed;

		/// <summary>
		/// True if the first column of the displayarea contains numbers that
		/// represent the week numbers in the year.
		/// Default value is false.
		/// </summary>
		private const bool defaultWeekNumbersVisible = false;

		/// <summary>
		/// The default style for the year portion of date displays.
		/// Default value is YearDisplayStyleEnum.FirstDayOfYear.
		/// </summary>
		private const YearDisplayStyleEnum defaultYearDisplayStyle = YearDisplayStyleEnum.FirstDayOfYear;

		/// <summary>
		/// Returns the main display element
		/// </summary>
		private UltraMonthViewSingleUIElement mainElement;

		/// <summary>
		/// The style of border drawn around each day of month header cell.
		/// Valid values are UIElementBorderStyle.Default, UIElementBorderStyle.Dashed,
		/// UIElementBorderStyle.Dotted, UIElementBorderStyle.Double, UIElementBorderStyle.None,
		/// UIElementBorderStyle.Raised, UIElementBorderStyle.RaisedSoft, 
		/// UIElementBorderStyle.Solid, UIElementBorderStyle.Sunken, UIElementBorderStyle.SunkenSoft
		/// Default value is UIElementBorderStyle.Default.
		/// </summary>
		private UIElementBorderStyle borderStyleDayOfWeekHeader = defaultBorderStyleDayOfWeekHeader;

		/// <summary>
		/// The style of border drawn around each week header cell.
		/// Valid values are UIElementBorderStyle.Default, UIElementBorderStyle.Dashed,
		/// UIElementBorderStyle.Dotted, UIElementBorderStyle.Double, UIElementBorderStyle.None,
		/// UIElementBorderStyle.Raised, UIElementBorderStyle.RaisedSoft, 
		/// UIElementBorderStyle.Solid, UIElementBorderStyle.Sunken, UIElementBorderStyle.SunkenSoft
		/// Default value is UIElementBorderStyle.Default.
		/// </summary>
		private UIElementBorderStyle borderStyleWeekNumber = defaultBorderStyleWeekNumber;

		/// <summary>
		/// The set of day-of-week header display styles.
		/// Valid values are DayDisplayStyleEnum.Auto, DayDisplayStyleEnum.DayAndMonthName,
		/// DayDisplayStyleEnum.DayAndMonthNumber, DayDisplayStyleEnum.DayNumberOnly,
		/// DayDisplayStyleEnum.FirstWeekdayChar.
		/// Default value is DayDisplayStyleEnum.Auto.
		/// </summary>
		private DayDisplayStyleEnum dayOfWeekHeaderDisplayStyle = defaultDayOfWeekHeaderDisplayStyle;

		private bool weekNumbersVisible  = defaultWeekNumbersVisible; 

		/// <summary>
		/// KeyBinding mappings for this monthview.
		/// </summary>
		private MonthViewSingle.KeyActionMappings keyActionMappings;

		/// <summary>
		/// The DateTime which is the first day that is currently considered visible.
		/// </summary>
		private System.DateTime firstVisibleDay;

		/// <summary>
		/// The style used to display weekend days.
		/// </summary>
		private WeekendDisplayStyleEnum weekendDisplayStyle = defaultWeekendDisplayStyle;

		/// <summary>
		/// The date recorded when the scrollbar is first initialized.
		/// </summary>
		private System.DateTime scrollDate;

		/// <summary>
		/// The style for the year portion of date displays.
		/// Valid values are YearDisplayStyleEnum.Auto, YearDisplayStyleEnum.FirstDayOfYear,
		/// YearDisplayStyleEnum.LastDayOfYear, YearDisplayStyleEnum.None, YearDisplayStyleEnum.System.
		/// </summary>
		private YearDisplayStyleEnum yearDisplayStyle = defaultYearDisplayStyle;

		private bool allowMouseWheel = false;


		/// <summary>
		/// Determines whether the specified key is an input key that the
		/// monthview processes itself.
		/// </summary>
		/// <param name="keyData">Indication of what key was pressed.</param>
		/// <returns>True if the key is a key the control can handle itself.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			if ( !this.ContainsFocus )
				return false;

			// Keys are claimed by the control only while it holds focus and the key is mapped in
			// the current state. All other keys keep their default routing.
			if ( this.KeyActionMappings.IsKeyMapped( keyData, (long)this.CurrentState ) )
				return true;

			return base.IsInputKey( keyData );
		}


		/// <summary>
		/// Performs required clean up work.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.license != null )
				{
					// The license is disposed once and set to null, so a second Dispose call skips
					// it.
					this.license.Dispose();
					this.license = null;
				}
			}

			base.Dispose( disposing );
		}


		/// <summary>
		/// Returns the main control UI element
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.mainElement; }
		}

	

		/// <summary>
		/// Returns a bitflag value where each bit in the flag holds a state of the monthview that
		/// you can examine and get separate from the entire flag value holding all states.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public MonthViewSingle.UltraMonthViewSingleState CurrentState
		{
			get
			{
				// Each check ORs in one bit. KeyActionMappings compares these bits with the
				// required and disallowed states for each key. Flags 1, 2, 4, 8, 16, 32, 64, 128,
				// 256, 512, 1024, 2048 and 4096 must stay matched to UltraMonthViewSingleState.
				long state = 0;

				//State: ActiveDayExists
				if ( this.CalendarInfo.ActiveDay != null )
					state = state | 1;

				//State: IsInEditModel
				if ( this.IsInEditMode )
					state = state | 8;

				//State: PivotItemIsActivity				
				if ( !( this.pivotItem is Day ) && !( this.pivotItem is Week ) && this.pivotItem != null )
					state = state | 16;

				//State: PivotItemIsDay
				if ( this.pivotItem is Day )
					state = state | 32;

				//State: ActiveDayIsFirstVisibleDay
				if ( this.RemoveTime( this.GetFirstVisibleDayAsDateTime() ) == this.RemoveTime( this.CalendarInfo.ActiveDay.Date ) )
					state = state | 2;

				//State: ActiveDayIsFirstVisibleDayInWeek
				if ( this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.ActiveDay.Date ).Date == this.CalendarInfo.ActiveDay.Date.Date )
					state = state | 2048;

				//State: ActiveDayIsLastVisibleDay
				if ( this.RemoveTime( this.GetLastVisibleDayAsDateTime() ) == this.RemoveTime( this.CalendarInfo.ActiveDay.Date ) )
					state = state | 4;

				//State: PivotItemIsSaturday
				if ( this.pivotItem is Day )
				{
					Day day = this.pivotItem as Day;

					// The Saturday and Sunday bits are only set in Compressed style, where those
					// two days share one cell for keyboard navigation.
					if ( day.DayOfWeek.DayOfTheWeek == DayOfWeekEnum.Saturday
						&& this.WeekendDisplayStyle == WeekendDisplayStyleEnum.Compressed )
						state = state | 64;
				}

				//State: PivotItemIsSunday
				if ( this.pivotItem is Day )
				{
					Day day = this.pivotItem as Day;

					if ( day.DayOfWeek.DayOfTheWeek == DayOfWeekEnum.Sunday
						&& this.WeekendDisplayStyle == WeekendDisplayStyleEnum.Compressed )
						state = state | 128;
				}

				//State: OneOrMoreAppointmentsSelected
				if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
					state = state | 256;

				//State: NoActivitiesSelected
				if ( this.CalendarInfo.SelectedAppointments.Count == 0
					&& this.CalendarInfo.SelectedHolidays.Count == 0
					&& this.CalendarInfo.SelectedNotes.Count == 0 )
					state = state | 512;

				//State: AutoDisplayAppointmentDialog
				if ( this.AutoAppointmentDialog )
					state = state | 1024;

				//State: PivotItemIsAppointment
				if ( this.pivotItem is Appointment && ( (Appointment)this.pivotItem ).Locked )
					state = state | 4096;

				//State: PivotItemIsNote
				if ( this.pivotItem is Note && ( (Note)this.pivotItem ).Locked )
					state = state | 4096;

				return (UltraMonthViewSingleState)state;

			}
		}


		/// <summary>
		/// Not for public use.  Use PerformAction(UltraMonthViewSingleActions)
		/// instead.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns></returns>
		protected internal virtual bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			// Allow the Enter (form the keyboard) to get processed as normal if it's a multiline
			// text box.
			if ( ( (UltraMonthViewSingleAction)actionCode ) == UltraMonthViewSingleAction.ExitEditModeAndSaveChanges
				&& this.EditControl.Multiline )
				return false;

			// The action must be allowed in the current state before PerformAction runs.
			// PerformAction checks this again itself.
			return this.KeyActionMappings.IsActionAllowed( actionCode, (long)this.CurrentState ) && 
				this.PerformAction( (UltraMonthViewSingleAction)actionCode, shiftKeyDown, ctlKeyDown );
		}


		/// <summary>
		/// Performs a user interface action that usually relates to the last clicked
		/// object (e.g., RemoveSelectedActivities removes activities most recently
		/// selected) or for a few actions, relates to the active day.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		public virtual bool PerformAction( UltraMonthViewSingleAction actionCode, bool shift, bool control )
		{
			ISelectableItem item = null;
			ISelectionStrategy selectionStrategy = null;
			bool ret = false;

			// If the action is not allowed, return.
			if ( !this.KeyActionMappings.IsActionAllowed( actionCode, (long)this.CurrentState ) )
				return false;

			switch ( actionCode )
			{
					// Nothing special handling for these action codes.
				case UltraMonthViewSingleAction.NextDay:
				case UltraMonthViewSingleAction.PreviousDay:
				case UltraMonthViewSingleAction.SameDayOfWeekInNextWeek:
				case UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek:
					// These navigation actions are handled by the default branch, which moves the
					// active day.
					goto default;

				case UltraMonthViewSingleAction.ScrollDownByLargeChange:
					this.ScrollControl( this.ScrollChangeLarge, false, ScrollEventType.LargeIncrement, true );
					return true;

				case UltraMonthViewSingleAction.ScrollUpByLargeChange:
					this.ScrollControl( this.ScrollChangeLarge, true, ScrollEventType.LargeDecrement, true );
					return true;

				case UltraMonthViewSingleAction.NextActivityByTab:

					// Gets the next visible activity in the monthview.
					item = this.GetNextVisibleActivity( false );


					// If the pivot item exists, deselect.
					if ( this.pivotItem is Appointment || this.pivotItem is Note || this.pivotItem is Holiday )
					{
						if ( this.pivotItem.IsSelected )
							this.GetSelectionManager().UnselectItem( this.pivotItem, false );
					}


					// No activity was found in the visible days.
					// Find the next activity following the visible days by searching again.
					if ( item == null )
						item = this.GetNextVisibleActivity( this.GetFirstVisibleDayAsDateTime(), false );
				
					if ( item != null )
					{
						// Select the next active activity.
						this.GetSelectionManager().SelectItem( item, true );
						this.GetSelectionManager().SetPivotItem( item, false );


						if ( !( item is Holiday ) )
						{
							// Don't start edit mode for notes.
							Note note = item as Note;
							if ( note != null && note.Locked )
							{
								note.Selected = true;
								return true;
							}

							// Don't start edit mode for appointments.
							Appointment appointment = item as Appointment;
							if ( appointment != null && appointment.Locked )
							{
								appointment.Selected = true;
								return true;
							}

							// Start edit mode.
							EditActivity( item );
						}
						else
							this.EditControl.Detach( true );
					}
					else
						this.EditControl.Detach( true );

					return true;

				case UltraMonthViewSingleAction.PreviousActivityByTab:

					// Gets the previous visible activity in the monthview.
					item = this.GetNextVisibleActivity( true );


					// If the pivot item exists, deselect.
					if ( this.pivotItem is Appointment || this.pivotItem is Note || this.pivotItem is Holiday )
					{
						if ( this.pivotItem.IsSelected )
							this.GetSelectionManager().UnselectItem( this.pivotItem, false );
					}


					// No activity was found in the visible days.
					// Find the previous activity starting from the last visible day by searching again.
					if ( item == null )
						item = this.GetNextVisibleActivity( this.GetLastVisibleDayAsDateTime(), true );


					if ( item != null )
					{
						// Select the next active activity.
						this.GetSelectionManager().SelectItem( item, true );
						this.GetSelectionManager().SetPivotItem( item, false );


						if ( !( item is Holiday ) )
						{
							// Don't start edit mode for notes.
							Note note = item as Note;
							if ( note != null && note.Locked )
							{
								note.Selected = true;
								return true;
							}

							// Don't start edit mode for appointments.
							Appointment appointment = item as Appointment;
							if ( appointment != null && appointment.Locked )
							{
								appointment.Selected = true;
								return true;
							}

							// Start edit mode.
							EditActivity( item );
						}
						else
							this.EditControl.Detach( true );
					}
					else
						this.EditControl.Detach( true );

					return true;

				case UltraMonthViewSingleAction.EnterEditMode:

					// Proceed if a pivot item exists.
					if ( this.pivotItem != null && !( this.pivotItem is Holiday ) )
						this.EditActivity( this.pivotItem );
					
					return true;

				case UltraMonthViewSingleAction.ExitEditModeAndSaveChanges:

					this.EditControl.Detach( true );
					return true;

				case UltraMonthViewSingleAction.ExitEditModeAndCancelChanges:

					this.EditControl.Detach( false );
					return true;


				case UltraMonthViewSingleAction.RemoveSelectedActivities:
				
					this.RemoveSelectedActivities();
					return true;

				case UltraMonthViewSingleAction.DisplayAppointmentDialog:

					this.DisplayAppointmentDialog();
					return true;

				case UltraMonthViewSingleAction.AddNewAppointment:

					this.AddNewAppointmentForSelectedDays();
					return true;


				default:

					// Gets the selectable item.
					item = this.GetSelectableItem( actionCode, shift, control );


					if ( item != null )
					{
						// Gets the selection strategy.
						selectionStrategy = this.GetSelectionManager().GetSelectionStrategy( item );


						if ( selectionStrategy != null )
						{
							bool flag = false;

							// Toggling a selection requires both the ToggleDaySelection action and
							// the Control key. Otherwise the item is selected with the usual shift
							// and control rules.
							if ( actionCode == UltraMonthViewSingleAction.ToggleDaySelection )
								flag = true;

							// Selects or toggles the selection status of the item.
							if ( !control )
								flag = false;

							ret = selectionStrategy.ProcessKeyBoardItem( item, shift, control, flag );


							// The control is repainted right away, so a keyboard selection shows
							// at once.
							if ( ret )
								this.Update();

							return ret;
						}
					}

					return false;
			}
		}

		[EditorBrowsable( EditorBrowsableState.Always )]
		public bool AllowMouseWheel
		{
			get{ return this.allowMouseWheel; }
			set{ this.allowMouseWheel = value; }
		}


		/// <summary>
		/// The style of border drawn around each day-of-week header.  Valid values are
		/// Infragistics.Win.UIElementBorderStyle enum.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_BorderStyleDayOfWeekHeader")]
		[LocalizedCategory("LC_Appearance")]
		public Infragistics.Win.UIElementBorderStyle BorderStyleDayOfWeekHeader
		{
			get{ return this.borderStyleDayOfWeekHeader; }
			set
			{
                if ( !Enum.IsDefined( typeof( Infragistics.Win.UIElementBorderStyle ), value ) )
					throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_91"));

				if ( this.borderStyleDayOfWeekHeader != value )
				{
					this.borderStyleDayOfWeekHeader = value;

					// Only a real change rebuilds and invalidates the child elements.
					this.mainElement.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// The style of border or line drawn to outline or underline each week number.  Valid values 
		/// are any UIElementBorderStyle enum.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_BorderStyleWeekNumber")]
		[LocalizedCategory("LC_Appearance")]		
		public Infragistics.Win.UIElementBorderStyle BorderStyleWeekNumber
		{
			get{ return this.borderStyleWeekNumber; }
			set
			{
                if ( !Enum.IsDefined( typeof( Infragistics.Win.UIElementBorderStyle ), value ) )
                    throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_92"));

				this.borderStyleWeekNumber = value;

				this.mainElement.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// The set of styles for year portion of full date display, as applied 
		/// to a time slot date's display.  Auto lets the monthview 
		/// decide whether the year will be shown.  FirstDayOfYear  shows the 
		/// year for the first date of the calendar year.  LastDayOfYear shows
		/// the year for the last date of the calendar year.  None never shows
		/// the year.  System shows the date according to the short date pattern 
		/// settings in control panel.  Valid values are YearDisplayStyleEnum.Auto, 
		/// YearDisplayStyleEnum.FirstDayOfYear, YearDisplayStyleEnum.LastDayOfYear,
		/// YearDisplayStyleEnum.None, YearDisplayStyleEnum.System.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_YearDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public YearDisplayStyleEnum YearDisplayStyle
		{
			get{ return this.yearDisplayStyle; }
			set
			{
				if ( value != this.yearDisplayStyle )
				{
					if ( !Enum.IsDefined( typeof( YearDisplayStyleEnum ), value ) )
						throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_93") );

					this.yearDisplayStyle = value;

					this.ControlUIElement.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// The set of day-of-week header display styles.
		/// Valid values are DayDisplayStyleEnum.Auto, DayDisplayStyleEnum.DayAndMonthName,
		/// DayDisplayStyleEnum.DayAndMonthNumber, DayDisplayStyleEnum.DayNumberOnly,
		/// DayDisplayStyleEnum.FirstWeekdayChar.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_DayOfWeekHeaderDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public DayDisplayStyleEnum DayOfWeekHeaderDisplayStyle
		{
			get{ return this.dayOfWeekHeaderDisplayStyle; }
			set
			{
				if( value != this.dayOfWeekHeaderDisplayStyle )
				{
					if( !Enum.IsDefined( typeof( DayDisplayStyleEnum ), value ) )
						throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_94") );

					this.dayOfWeekHeaderDisplayStyle = value;

					this.ControlUIElement.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// True if the row of day-of-week headers at the top of the view is visible.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_DayOfWeekHeadersVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool DayOfWeekHeadersVisible
		{
			get{ return this.dayOfWeekHeadersVisible; }
			set
			{
				if( this.dayOfWeekHeadersVisible != value )
				{
					this.dayOfWeekHeadersVisible = value;

					// Adding or removing the header row changes the layout, so the elements are
					// checked again at once.
					this.ControlUIElement.DirtyChildElements();
					this.ControlUIElement.VerifyChildElements();
				}
			}
		}


		/// <summary>
		/// True if week numbers are visible and false if not.  Valid values
		/// are predefined Boolean values.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_WeekNumbersVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool WeekNumbersVisible
		{
			get{ return this.weekNumbersVisible; }
			set
			{
				if ( this.weekNumbersVisible != value )
				{
					this.weekNumbersVisible = value;
					this.ControlUIElement.DirtyChildElements( true );
				}
			}
		}


		/// <summary>
		/// The set of styles for displaying weekend cells in the monthview.
		/// Full shows a Saturday and Sunday column for each week. Compressed shows
		/// Saturday and Sunday in a single column. Valid values are the 
		/// WeekendDisplayStyleEnum.Full and WeekendDisplayStyleEnum.Compressed.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_WeekendDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public WeekendDisplayStyleEnum WeekendDisplayStyle
		{
			get{ return this.weekendDisplayStyle; }
			set 
			{
				if ( this.weekendDisplayStyle == value )
					return;

				if ( !Enum.IsDefined( typeof( WeekendDisplayStyleEnum ), value ) )
					throw new System.ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_95") );

				this.weekendDisplayStyle = value;
				// The weekend style changes which weekday starts a week, so the first visible day
				// is recalculated on the next read.
				this.recalcFirstVisibleDay = true;

				this.ControlUIElement.DirtyChildElements( true );
			}
		}

		/// <summary>
		/// The number of weeks of days to be shown in the monthview.  The value
		/// must be at least 1.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_VisibleWeeks")]
		[LocalizedCategory("LC_Appearance")]
		public int VisibleWeeks
		{
			get{ return this.visibleWeeks; }
			set
			{
				if ( this.VisibleWeeks == value )
					return;

				// At least one week must be shown; values below one throw. Zero weeks would leave
				// no day elements for navigation.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_96") );

				this.visibleWeeks = value;

				this.ControlUIElement.DirtyChildElements( true );
			}
		}


		#region FirstVisibleDay

		/// <summary>
		/// Returns the first visible Day.
		/// Returns an object of type Day.
		/// </summary>
		[Browsable( false )]
        public override Day FirstVisibleDay
		{
			get 
			{ 
				System.DateTime dateTime = this.GetFirstVisibleDayAsDateTime();

				if ( this.CalendarInfo != null )
					return this.CalendarInfo.GetDay( dateTime, true );
				
				return null;
			}
		}

		#endregion FirstVisibleDay



		/// <summary>
		/// KeyBinding mappings for this monthview.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
        Browsable( false )]
		public MonthViewSingle.KeyActionMappings KeyActionMappings
		{
			get
			{
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new Infragistics.Win.UltraWinSchedule.MonthViewSingle.KeyActionMappings();

				return this.keyActionMappings;
			}
		}


		/// <summary>
		/// Gets the UI element for the control
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
		[LocalizedDescription("LD_UltraMonthViewSingle_P_UIElement")]
		[LocalizedCategory("LC_Data")]
		public Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleUIElement UIElement
		{
			get{ return (Infragistics.Win.UltraWinSchedule.UltraMonthViewSingleUIElement)this.ControlUIElement; }
		}


		/// <summary>
		/// Number of weeks to be moved when a Large scroll operation is performed.
		/// Valid values are integers.  Default value is 5.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_ScrollChangeLarge")]
		[LocalizedCategory("LC_Behavior")]	
		public override int ScrollChangeLarge
		{
			get{ return this.scrollChangeLarge;}
			set
			{
				// The large change must be a positive number of weeks and is copied to the
				// scrollbar, so the page step and the keyboard step stay the same.
				if( value < 1 )
					throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_109"));

				this.scrollChangeLarge = value;
				this.scrollBar.LargeChange = this.scrollChangeLarge;
			}
		}


		/// <summary>
		/// Gets the UltraMonthView's display rectangle, which is the area holding the weeks,
		/// including the day-of-week headers and, when visible, the week numbers.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingle_P_DisplayRectangle")]
		[LocalizedCategory("LC_Data")]
		public override Rectangle DisplayRectangle
		{
			get
			{
				// Get to the main area element that holds all the 
				// weeks
				MonthAreaUIElement mainAreaElement = 
					(MonthAreaUIElement)this.ControlUIElement.GetDescendant( typeof( MonthAreaUIElement) );

				if ( mainAreaElement == null )
					return new Rectangle( 0, 0, 0, 0 );

				int left	=  mainAreaElement.Rect.Left;
				int top		=  mainAreaElement.Rect.Top;
				int height	=  mainAreaElement.Rect.Height;
				int width	=  mainAreaElement.Rect.Width;

				// The rectangle grows upward to include the day-of-week header row, and leftward
				// to include the week-number column when those are visible.
				if ( this.DayOfWeekHeadersVisible )
				{
					Rectangle dowRect = this.ControlUIElement.GetDescendant( typeof( DayOfWeekHeaderAreaUIElement )).Rect;

					top		= dowRect.Top;
					height	+= dowRect.Height;

				}

				// Get the area just above the Monthview area element 
				// that holds the week numbers
				PreWeekAreaUIElement preWeekAreaElement = 
					(PreWeekAreaUIElement)this.ControlUIElement.GetDescendant( typeof( PreWeekAreaUIElement) );

				if ( preWeekAreaElement != null && this.WeekNumbersVisible )
				{
					Rectangle preWeekRect = preWeekAreaElement.Rect;

					left	=  preWeekRect.Left;
					width	+= preWeekRect.Width;

				}

				return new Rectangle( left, top, width, height );
			}
		}

		/// <summary>
		/// Returns the Day, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return a Day for.</param>
		/// <returns>Day object found at x,y or null if none found.</returns>
		public Day GetDayFromPoint( System.Drawing.Point point )
		{
			return this.GetDayFromPoint( point.X, point.Y );
		}
		/// <summary>
		/// Returns the Day, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return a Day for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return a Day for.</param>
		/// <returns>Day object found at x,y or null if none found.</returns>
		public override Day GetDayFromPoint( int x, int y )
		{
			// Use helper method
			//
			DayUIElement dayElement = this.GetDayUIElementFromPoint( x, y );
			if ( dayElement != null )
				return dayElement.Day;

			return null;
		}

		/// <summary>
		/// Returns the Week, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return a Week for.</param>
		/// <returns>Week object found at x,y or null if none found.</returns>
		public Week GetWeekFromPoint( System.Drawing.Point point )
		{
			return this.GetWeekFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Week, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return a Week for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return a Week for.</param>
		/// <returns>Week object found at x,y or null if none found.</returns>
		public override Week GetWeekFromPoint( int x, int y )
		{
			// Use the helper method to look for day at point
			//
			DayUIElement dayElement = this.GetDayUIElementFromPoint( x, y );
			if ( dayElement != null )
				//return it's parent
				return this.CalendarInfo.GetWeek( dayElement.Date );

			// Now look for week number element
			WeekNumberUIElement wnElement = this.GetWeekNumberUIElementFromPoint( x, y );
			if ( wnElement != null )
				//return it's parent
				return this.CalendarInfo.GetWeek( wnElement.FirstVisibleDayInWeek );

			return null;
		}

		/// <summary>
		/// Returns the Appointment, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return an Appointment for.</param>
		/// <returns>Appointment object found at x,y or null if none found.</returns>
		public Appointment GetAppointmentFromPoint( System.Drawing.Point point )
		{
			return this.GetAppointmentFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Appointment, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return an Appointment for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return an Appointment for.</param>
		/// <returns>Appointment object found at x,y or null if none found.</returns>
		public override Appointment GetAppointmentFromPoint( int x, int y )
		{
			// Added helper method to look for appointment UIElement objects
			UIElement appointmentElement = this.GetAppointmentUIElementFromPoint( x, y );

			if ( appointmentElement != null  )
			{
				if ( appointmentElement is SingleDayAppointmentUIElement )
				{
					SingleDayAppointmentUIElement ae = (SingleDayAppointmentUIElement)appointmentElement;
					return ae.Appointment;
				}
				else if ( appointmentElement is MultiDayAppointmentUIElement )
				{
					MultiDayAppointmentUIElement ae = (MultiDayAppointmentUIElement)appointmentElement;
					return ae.Appointment;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the Holiday, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return a Holiday for.</param>
		/// <returns>Holiday object found at x,y or null if none found.</returns>
		public Holiday GetHolidayFromPoint( System.Drawing.Point point )
		{
			return this.GetHolidayFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Holiday, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return a Holiday for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return a Holiday for.</param>
		/// <returns>Holiday object found at x,y or null if none found.</returns>
		public override Holiday GetHolidayFromPoint( int x, int y )
		{
			// Added helper method to look for holiday UIElement objects
			UIElement holidayElement = this.GetHolidayUIElementFromPoint( x, y );

			if ( holidayElement != null  )
			{
				if ( holidayElement is SingleDayHolidayUIElement )
				{
					SingleDayHolidayUIElement he = (SingleDayHolidayUIElement)holidayElement;
					return he.Holiday;
				}
				else if ( holidayElement is MultiDayHolidayUIElement )
				{
					MultiDayHolidayUIElement he = (MultiDayHolidayUIElement)holidayElement;
					return he.Holiday;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the Note, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return a Note for.</param>
		/// <returns>Note object found at x,y or null if none found.</returns>
		public Note GetNoteFromPoint( System.Drawing.Point point )
		{
			return this.GetNoteFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the Note, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return a Note for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return a Note for.</param>
		/// <returns>Note object found at x,y or null if none found.</returns>
		public override Note GetNoteFromPoint( int x, int y )
		{
			// Added helper method to look for Note UIElement objects
			UIElement noteElement = this.GetNoteUIElementFromPoint( x, y );

			if ( noteElement != null && noteElement is NoteUIElement )
			{
				NoteUIElement ne = (NoteUIElement)noteElement;
				return ne.Note;
			}

			return null;
		}

		/// <summary>
		/// Scrolls the month that contains the specified date into view, so that
		/// the first day of that month is in the first visible week.
		/// </summary>
		/// <param name="date">The DateTime you wish to display.</param>
		public void ScrollDayIntoView( System.DateTime date)
		{
			// Normalised to the 1st of the month, so the whole month starts in the first visible
			// week.
			date = new System.DateTime( date.Year, date.Month, 1 );
			this.ScrollDayIntoView( date, true );
		}

		/// <summary>
		/// Scrolls the monthview by whole weeks so that the date is shown in the
		/// first visible week or, when firstVisibleWeek is false and the date is not
		/// already visible, in the last visible week.
		/// </summary>
		/// <param name="date">The date to show in the monthview.</param>
		/// <param name="firstVisibleWeek">True if the date should be the first date shown in the first visible week.</param>
		public void ScrollDayIntoView( System.DateTime date, bool firstVisibleWeek )
		{
			// If the day is already in view, there is nothing to scroll.
			//
			DayUIElement dayElement = this.FindDayUIElement( date );
			// A date that is already displayed only forces a scroll when it has to become the
			// first visible week.
			if ( null != dayElement && !firstVisibleWeek )
				return;


			// Don't ever allow scrolling outside the min to max range.
			if ( date < this.CalendarInfo.MinDate || date > this.CalendarInfo.MaxDate )
				return;

			// Determine which day-of-week should show in the header.
			DayOfWeek firstDOW = this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay();


			// If the first DOW is a weekend and the weekened display style
			// is compressed, use the day following Sunday as the first DOW
			if ( firstDOW.DayOfTheWeek == DayOfWeekEnum.Saturday || firstDOW.DayOfTheWeek == DayOfWeekEnum.Sunday )
			{
				if ( this.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
					firstDOW = this.CalendarInfo.DaysOfWeek.GetNextVisibleDay( DayOfWeekEnum.Sunday );
			}


			// Same week alignment as GetFirstVisibleDateInWeekFromDate: walk back until the
			// weekday matches the first column, at most seven steps.
			System.DateTime fvdt = date;
			System.TimeSpan ts = new System.TimeSpan( 1, 0, 0, 0, 0 );

			// Move back to the first DOW that should show.
			for ( int i = 0; i < 7; i++ )
			{
				if ( (DayOfWeekEnum)fvdt.DayOfWeek == firstDOW.DayOfTheWeek )
					break;

				fvdt = fvdt.Subtract( ts );
			}



			// If the date to scroll into view is ahead of the first visible day,
			// scroll down.
			if ( fvdt > this.firstVisibleDay )
			{
				ts = fvdt.Subtract( this.firstVisibleDay );

				// Convert slack days to slack weeks.
				int numberOfWeeksToScroll = ts.Days / 7;

				// if the day we are scrolling into view is not to be the first visible day,
				// calculate the appropriate scroll amount
				if(!firstVisibleWeek)
					numberOfWeeksToScroll -= this.VisibleWeeks - 1;

				this.ScrollControl( numberOfWeeksToScroll, false, ScrollEventType.ThumbPosition, true );
			}
			else if ( fvdt < this.firstVisibleDay )
			{
				ts = this.firstVisibleDay.Subtract( fvdt );

				// Convert slack days to slack weeks.
				this.ScrollControl( ts.Days / 7, true, ScrollEventType.ThumbPosition, true );
			}


			MonthAreaUIElement mainAreaElement = 
				(MonthAreaUIElement)this.ControlUIElement.GetDescendant( typeof( MonthAreaUIElement) );

			if ( mainAreaElement != null )
				mainAreaElement.DirtyChildElements( true );
		}

		/// <summary>
		/// Returns the DayOfWeek, if any, at a point.
		/// </summary>
		/// <param name="point">Point, in control coordinates, that you wish to return a DayOfWeek for.</param>
		/// <returns>DayOfWeek object found at x,y or null if none found.</returns>
		public DayOfWeek GetDayOfWeekFromPoint( System.Drawing.Point point )
		{
			return this.GetDayOfWeekFromPoint( point.X, point.Y );
		}

		/// <summary>
		/// Returns the DayOfWeek, if any, at a point.
		/// </summary>
		/// <param name="x">X location, in control coordinates, that you wish to return a DayOfWeek for.</param>
		/// <param name="y">Y location, in control coordinates, that you wish to return a DayOfWeek for.</param>
		/// <returns>DayOfWeek object found at x,y or null if none found.</returns>
		public override DayOfWeek GetDayOfWeekFromPoint( int x, int y )
		{
			// Use the helper method
			DayUIElement dayElement = this.GetDayUIElementFromPoint( x, y );
			if ( dayElement != null )
			// Now return the corresponding dayofweek object
			{
				DayOfWeekEnum key = (DayOfWeekEnum)dayElement.Date.DayOfWeek;
				return this.CalendarInfo.DaysOfWeek[key];
			}

			// Now search for dow header element
			DayOfWeekHeaderUIElement dayOfWeekElement = this.GetDayOfWeekHeaderUIElementFromPoint( x, y );
			if ( dayOfWeekElement != null )
				//return it's parent
				return dayOfWeekElement.DayOfWeek;

			return null;
		}

		private UIElement GetAppointmentUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			UIElement elem = this.ControlUIElement.ElementFromPoint( point );
			if (elem == null)
				return null;

			if ( elem is SingleDayAppointmentUIElement ||
				elem is MultiDayAppointmentUIElement )
				return elem;

			// The hit element may be a child such as text or an image, so parents are checked
			// until an appointment element is found.
			for ( UIElement parentElem = elem.Parent; parentElem != null; parentElem = parentElem.Parent )
			{
				if ( parentElem is SingleDayAppointmentUIElement ||
					parentElem is MultiDayAppointmentUIElement )
				{
					return parentElem;
				}
			}

			return null;
		}

		private UIElement GetHolidayUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			UIElement elem = this.ControlUIElement.ElementFromPoint( point );
			if (elem == null)
				return null;

			if ( elem is SingleDayHolidayUIElement ||
				elem is MultiDayHolidayUIElement )
				return elem;

			for ( UIElement parentElem = elem.Parent; parentElem != null; parentElem = parentElem.Parent )
			{
				if ( parentElem is SingleDayHolidayUIElement ||
					parentElem is MultiDayHolidayUIElement )
				{
					return parentElem;
				}
			}

			return null;
		}

		private UIElement GetNoteUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			UIElement elem = this.ControlUIElement.ElementFromPoint( point );
			if (elem == null)
				return null;

			if ( elem is NoteUIElement )
				return elem;

			for ( UIElement parentElem = elem.Parent; parentElem != null; parentElem = parentElem.Parent )
			{
				if ( parentElem is NoteUIElement )
				{
					return parentElem;
				}
			}

			return null;
		}

		/// <summary>
		/// Initializes the scrollbar ranges and centers the thumb.
		/// </summary>
		protected override void InitializeScrollbar()
		{
			this.scrollBar.SmallChange = this.ScrollChangeSmall;
			this.scrollBar.LargeChange = this.ScrollChangeLarge;
			this.scrollBar.Maximum = 109;
			this.scrollBar.Minimum = 0;
			// The thumb rests in the middle of the range, and each step away from the middle is
			// one week from firstScrollDate. With Maximum 109 and Minimum 0 the middle is 109 / 2
			// = 54, so the thumb can move 54 weeks back and 55 weeks forward.
			this.scrollBar.Value = ( this.scrollBar.Maximum - this.scrollBar.Minimum ) / 2;
			// lastScrollValue is the value OnScrollValueChanged puts back when a scroll is
			// cancelled, so it has to match the centred thumb.
			this.lastScrollValue = this.scrollBar.Value;

			// Record the reference date the first time only.
			if ( this.scrollDate.Year == 1 && this.scrollDate.Month == 1 && this.scrollDate.Day == 1 )
			{
				this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();
				this.scrollDate = this.firstScrollDate;
			}
		}

		private System.DateTime GetLastVisibleDayAsDateTime()
		{
			MonthAreaUIElement monthAreaElement = null;

			foreach ( UIElement element in this.ControlUIElement.ChildElements )
			{
				if ( element is MonthAreaUIElement )
					monthAreaElement = (MonthAreaUIElement)element;
			}

			// When no month area exists, the first visible day stands in, so date-range loops
			// still run over a valid range.
			if ( monthAreaElement == null )
				return this.GetFirstVisibleDayAsDateTime();

			// Walk the weeks and days backwards to find the last day element.
			for ( int i = monthAreaElement.ChildElements.Count - 1; i >= 0; i-- )
			{
				WeekUIElement weekElement = monthAreaElement.ChildElements[i] as WeekUIElement;

				if ( weekElement == null )
					continue;

				for ( int j = weekElement.ChildElements.Count - 1; j >= 0; j-- )
				{
					DayUIElement dayElement = weekElement.ChildElements[j] as DayUIElement;

					if ( dayElement != null )
						return dayElement.Date;
				}
			}

			return this.GetFirstVisibleDayAsDateTime();
		}

		/// <summary>
		/// Returns the UI element that displays the specified appointment.
		/// </summary>
		/// <param name="appointment">The appointment to look for.</param>
		/// <returns>The element, or null if the appointment is not displayed.</returns>
		protected override UIElement GetUIElementFromAppointment( Appointment appointment )
		{
			MonthAreaUIElement monthAreaElement = null;

			foreach ( UIElement element in this.ControlUIElement.ChildElements )
			{
				if ( element is MonthAreaUIElement )
					monthAreaElement = (MonthAreaUIElement)element;
			}

			if ( monthAreaElement == null )
				return null;

			foreach ( UIElement weekChild in monthAreaElement.ChildElements )
			{
				WeekUIElement weekElement = weekChild as WeekUIElement;

				if ( weekElement == null )
					continue;

				foreach ( UIElement element in weekElement.ChildElements )
				{
					MultiDayAppointmentUIElement multiDayElement = element as MultiDayAppointmentUIElement;

					// Compared by reference, so two different appointments that are equal by value
					// are never confused.
					if ( multiDayElement != null && (object)multiDayElement.Appointment == (object)appointment )
						return element;

					DayUIElement dayElement = element as DayUIElement;

					if ( dayElement == null )
						continue;

					foreach ( UIElement dayChild in dayElement.ChildElements )
					{
						SingleDayAppointmentUIElement singleDayElement = dayChild as SingleDayAppointmentUIElement;

						if ( singleDayElement != null && (object)singleDayElement.Appointment == (object)appointment )
							return dayChild;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the UI element that displays the specified holiday.
		/// </summary>
		/// <param name="holiday">The holiday to look for.</param>
		/// <returns>The element, or null if the holiday is not displayed.</returns>
		protected override UIElement GetUIElementFromHoliday( Holiday holiday )
		{
			MonthAreaUIElement monthAreaElement = null;

			foreach ( UIElement element in this.ControlUIElement.ChildElements )
			{
				if ( element is MonthAreaUIElement )
					monthAreaElement = (MonthAreaUIElement)element;
			}

			if ( monthAreaElement == null )
				return null;

			foreach ( UIElement weekChild in monthAreaElement.ChildElements )
			{
				WeekUIElement weekElement = weekChild as WeekUIElement;

				if ( weekElement == null )
					continue;

				foreach ( UIElement element in weekElement.ChildElements )
				{
					MultiDayHolidayUIElement multiDayElement = element as MultiDayHolidayUIElement;

					if ( multiDayElement != null && (object)multiDayElement.Holiday == (object)holiday )
						return element;

					DayUIElement dayElement = element as DayUIElement;

					if ( dayElement == null )
						continue;

					foreach ( UIElement dayChild in dayElement.ChildElements )
					{
						SingleDayHolidayUIElement singleDayElement = dayChild as SingleDayHolidayUIElement;

						if ( singleDayElement != null && (object)singleDayElement.Holiday == (object)holiday )
							return dayChild;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the UI element that displays the specified note.
		/// </summary>
		/// <param name="note">The note to look for.</param>
		/// <returns>The element, or null if the note is not displayed.</returns>
		protected override UIElement GetUIElementFromNote( Note note )
		{
			MonthAreaUIElement monthAreaElement = null;

			foreach ( UIElement element in this.ControlUIElement.ChildElements )
			{
				if ( element is MonthAreaUIElement )
					monthAreaElement = (MonthAreaUIElement)element;
			}

			if ( monthAreaElement == null )
				return null;

			foreach ( UIElement weekChild in monthAreaElement.ChildElements )
			{
				WeekUIElement weekElement = weekChild as WeekUIElement;

				if ( weekElement == null )
					continue;

				foreach ( UIElement element in weekElement.ChildElements )
				{
					DayUIElement dayElement = element as DayUIElement;

					if ( dayElement == null )
						continue;

					foreach ( UIElement dayChild in dayElement.ChildElements )
					{
						NoteUIElement noteElement = dayChild as NoteUIElement;

						if ( noteElement != null && (object)noteElement.Note == (object)note )
							return dayChild;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns true if the week of the date lies within the calendar's min and max dates.
		/// </summary>
		/// <param name="date">The date to check.</param>
		/// <param name="backward">True when scrolling backward.</param>
		/// <returns>True if scrolling to the date is allowed.</returns>
		protected override bool IsScrollDateWithinRange( System.DateTime date, bool backward )
		{
			// Both sides are aligned to week starts. A week that only partly overlaps MinDate or
			// MaxDate is still allowed to scroll into view.
			if ( backward )
				return this.GetFirstVisibleDateInWeekFromDate( date ) >= this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MinDate );

			return this.GetFirstVisibleDateInWeekFromDate( date ) <= this.GetFirstVisibleDateInWeekFromDate( this.CalendarInfo.MaxDate );
		}

		/// <summary>
		/// Returns the first displayed date of the week that contains the date.
		/// </summary>
		/// <param name="date">The date.</param>
		/// <returns>The first visible date in that week.</returns>
		protected override System.DateTime GetFirstVisibleDateInWeekFromDate( System.DateTime date )
		{
			DayOfWeek firstDOW = this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay();

			// When weekends are compressed, a week cannot start on the shared weekend cell, so the
			// day after Sunday is used as the week start.
			if ( firstDOW.DayOfTheWeek == DayOfWeekEnum.Saturday || firstDOW.DayOfTheWeek == DayOfWeekEnum.Sunday )
			{
				if ( this.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
					firstDOW = this.CalendarInfo.DaysOfWeek.GetNextVisibleDay( DayOfWeekEnum.Sunday );
			}

			System.TimeSpan oneDay = new System.TimeSpan( 1, 0, 0, 0, 0 );

			// At most seven steps back, so the returned date is on or before the input and within
			// the same displayed week.
			for ( int i = 0; i < 7; i++ )
			{
				if ( (DayOfWeekEnum)date.DayOfWeek == firstDOW.DayOfTheWeek )
					break;

				date = date.Subtract( oneDay );
			}

			return date;
		}

		/// <summary>
		/// Returns the appointment time element, if any, at a point.
		/// </summary>
		/// <param name="x">X location in control coordinates.</param>
		/// <param name="y">Y location in control coordinates.</param>
		/// <returns>The appointment time element or null.</returns>
		protected override UIElement GetAppointmentTimeFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			UIElement elem = this.ControlUIElement.ElementFromPoint( point );

			if ( elem != null )
			{
				// Only ancestors are checked here, never the hit element itself.
				for ( UIElement parentElem = elem.Parent; parentElem != null; parentElem = parentElem.Parent )
				{
					if ( parentElem is SingleDayAppointmentTimeRangeUIElement ||
						parentElem is MultiDayAppointmentTimeUIElement )
						return parentElem;
				}
			}

			return null;
		}

		/// <summary>
		/// Scrolls the monthview forward or backward by a number of weeks.
		/// </summary>
		/// <param name="numberOfWeeks">The number of weeks to scroll.</param>
		/// <param name="backward">True to scroll backward.</param>
		/// <param name="scrollEventType">The kind of scroll operation.</param>
		/// <param name="fireEvents">True to raise the scroll events.</param>
		protected internal override void ScrollControl( int numberOfWeeks, bool backward, ScrollEventType scrollEventType, bool fireEvents )
		{
			// The editor is closed with save before the visible days change. The edited activity
			// may be scrolled out of view, and its element will be rebuilt.
			if ( this.IsInEditMode )
				this.EditControl.Detach( true );

			int previousValue = this.scrollBar.Value;
			// The step is always in whole weeks, so the first visible day keeps its weekday
			// alignment.
			int days = numberOfWeeks * 7;

			System.DateTime newFirstVisibleDay;

			if ( !backward )
				newFirstVisibleDay = this.firstVisibleDay.AddDays( days );
			else
				newFirstVisibleDay = this.firstVisibleDay.Subtract( TimeSpan.FromDays( days ) );

			// A move outside the min/max range is refused before any event is raised. The cancel
			// flag makes OnScrollValueChanged restore the previous thumb value.
			if ( !this.IsScrollDateWithinRange( newFirstVisibleDay, backward ) )
			{
				this.scrollActionCanceled = true;
				return;
			}

			if ( fireEvents )
			{
				BeforeScrollEventArgs beforeArgs = new BeforeScrollEventArgs( this, scrollEventType );
				this.OnBeforeScroll( beforeArgs );

				// When BeforeScroll is cancelled, nothing has changed yet: neither the thumb nor
				// the first visible day.
				if ( beforeArgs.Cancel )
					return;
			}

			// Move the thumb, keeping it within the scrollbar's range.
			if ( !backward )
			{
				// Moving forward to a date at or before the earliest thumb date pins the thumb at
				// Minimum. Otherwise the thumb moves one step per week and stops at Maximum.
				if ( newFirstVisibleDay <= this.GetEarliestThumbDate() )
					this.scrollBar.Value = this.scrollBar.Minimum;
				else if ( this.scrollBar.Value + numberOfWeeks <= this.scrollBar.Maximum )
					this.scrollBar.Value = this.scrollBar.Value + numberOfWeeks;
				else
					this.scrollBar.Value = this.scrollBar.Maximum;
			}
			else
			{
				// Mirror of the forward case: at or past the latest thumb date the thumb is pinned
				// at Maximum; otherwise it moves back and stops at Minimum.
				if ( newFirstVisibleDay >= this.GetLatestThumbDate() )
					this.scrollBar.Value = this.scrollBar.Maximum;
				else if ( this.scrollBar.Value - numberOfWeeks >= this.scrollBar.Minimum )
					this.scrollBar.Value = this.scrollBar.Value - numberOfWeeks;
				else
					this.scrollBar.Value = this.scrollBar.Minimum;
			}

			// Records the value from before this scroll, so a later cancellation can return to it.
			this.lastScrollValue = previousValue;
			this.firstVisibleDay = newFirstVisibleDay;
			// Clearing the flag keeps the new first visible day from being recalculated from the
			// active day on the next read.
			this.recalcFirstVisibleDay = false;

			this.ControlUIElement.DirtyChildElements( true );

			if ( fireEvents )
			{
				AfterScrollEventArgs afterArgs = new AfterScrollEventArgs( this, scrollEventType );
				this.OnAfterScroll( afterArgs );
			}
		}


		/// <summary>
		/// Reset the UltraMonthViewSingle property, BorderStyleDayOfWeekHeader to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetBorderStyleDayOfWeekHeader()
		{
			this.borderStyleDayOfWeekHeader = UltraMonthViewSingle.defaultBorderStyleDayOfWeekHeader;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthViewSingle property, BorderStyleWeekNumber to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetBorderStyleWeekNumber()
		{
			this.borderStyleWeekNumber = UltraMonthViewSingle.defaultBorderStyleWeekNumber;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthView property, YearDisplayStyle to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetYearDisplayStyle()
		{
			this.yearDisplayStyle = UltraMonthViewSingle.defaultYearDisplayStyle;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthView property, DayOfWeekHeaderDisplayStyle to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetDayOfWeekHeaderDisplayStyle()
		{
			this.dayOfWeekHeaderDisplayStyle = UltraMonthViewSingle.defaultDayOfWeekHeaderDisplayStyle;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthView property, DayOfWeekHeadersVisible to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetDayOfWeekHeadersVisible()
		{
			this.dayOfWeekHeadersVisible = UltraMonthViewSingle.defaultDayOfWeekHeadersVisible;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthView property, ScrollChangeLarge to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetScrollChangeLarge()
		{
			this.scrollChangeLarge = UltraMonthViewSingle.defaultScrollChangeLarge;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthViewSingle property, VisibleWeeks to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetVisibleWeeks()
		{
			this.visibleWeeks = UltraMonthViewSingle.defaultVisibleWeeks;
			this.mainElement.DirtyChildElements();
		}


		/// <summary>
		/// Reset the UltraMonthView property, WeekendDisplayStyle to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetWeekendDisplayStyle()
		{
			this.weekendDisplayStyle = UltraMonthViewSingle.defaultWeekendDisplayStyle;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Reset the UltraMonthViewSingle property, WeekNumbersVisible to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetWeekNumbersVisible()
		{
			this.weekNumbersVisible = UltraMonthViewSingle.defaultWeekNumbersVisible;
			this.mainElement.DirtyChildElements();
		}

		/// <summary>
		/// Returns true if BorderStyleDayOfWeekHeader differs from its default value.
		/// </summary>
		protected bool ShouldSerializeBorderStyleDayOfWeekHeader()
		{
			return this.borderStyleDayOfWeekHeader != UltraMonthViewSingle.defaultBorderStyleDayOfWeekHeader;
		}

		/// <summary>
		/// Returns true if BorderStyleWeekNumber differs from its default value.
		/// </summary>
		protected bool ShouldSerializeBorderStyleWeekNumber()
		{
			return this.borderStyleWeekNumber != UltraMonthViewSingle.defaultBorderStyleWeekNumber;
		}

		/// <summary>
		/// Returns true if YearDisplayStyle differs from its default value.
		/// </summary>
		protected bool ShouldSerializeYearDisplayStyle()
		{
			return this.yearDisplayStyle != UltraMonthViewSingle.defaultYearDisplayStyle;
		}

		/// <summary>
		/// Returns true if DayOfWeekHeaderDisplayStyle differs from its default value.
		/// </summary>
		protected bool ShouldSerializeDayOfWeekHeaderDisplayStyle()
		{
			return this.dayOfWeekHeaderDisplayStyle != UltraMonthViewSingle.defaultDayOfWeekHeaderDisplayStyle;
		}

		/// <summary>
		/// Returns true if DayOfWeekHeadersVisible differs from its default value.
		/// </summary>
		protected bool ShouldSerializeDayOfWeekHeadersVisible()
		{
			return this.dayOfWeekHeadersVisible != UltraMonthViewSingle.defaultDayOfWeekHeadersVisible;
		}

		/// <summary>
		/// Returns true if ScrollChangeLarge differs from its default value.
		/// </summary>
		protected bool ShouldSerializeScrollChangeLarge()
		{
			return this.scrollChangeLarge != UltraMonthViewSingle.defaultScrollChangeLarge;
		}

		/// <summary>
		/// Returns true if WeekendDisplayStyle differs from its default value.
		/// </summary>
		protected bool ShouldSerializeWeekendDisplayStyle()
		{
			return this.weekendDisplayStyle != UltraMonthViewSingle.defaultWeekendDisplayStyle;
		}

		/// <summary>
		/// Returns true if WeekNumbersVisible differs from its default value.
		/// </summary>
		protected bool ShouldSerializeWeekNumbersVisible()
		{
			return this.weekNumbersVisible != UltraMonthViewSingle.defaultWeekNumbersVisible;
		}

		/// <summary>
		/// Returns true if VisibleWeeks differs from its default value.
		/// </summary>
		protected bool ShouldSerializeVisibleWeeks()
		{
			return this.visibleWeeks != UltraMonthViewSingle.defaultVisibleWeeks;
		}

		/// <summary>
		/// Resolves the appearance of a day-of-week header.
		/// </summary>
		/// <param name="dayOfWeek">The day of week.</param>
		/// <param name="appData">The appearance data to fill.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected internal override void ResolveDayOfWeekHeaderAppearance( ref DayOfWeek dayOfWeek, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// CalendarLook is only asked about valid weekday values (0 to 6). The fixed defaults
			// below fill in only properties that are still requested and unset.
			if ( this.CalendarLook != null && dayOfWeek != null && (int)dayOfWeek.DayOfTheWeek < 7 )
				this.CalendarLook.ResolveDayOfWeekHeaderAppearance( dayOfWeek.DayOfTheWeek, ref appData, ref requestedProps );

			// Each default clears its requested bit, so later resolution steps do not overwrite
			// it.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			// Header text is centred even when the alignment was already resolved to Default, not
			// only when it is still requested.
			if ( ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
				|| appData.TextHAlign == HAlign.Default )
			{
				appData.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
				|| appData.TextVAlign == VAlign.Default )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = Color.Black;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderAlpha ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BorderAlpha;
			}

			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance of a day.
		/// </summary>
		/// <param name="date">The date of the day.</param>
		/// <param name="appData">The appearance data to fill.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected internal override void ResolveDayAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.CalendarLook != null )
			{
				// These default values are passed to CalendarLook. They are not written into
				// appData here.
				AppearanceData defaultAppData = new AppearanceData();
				defaultAppData.BorderColor = SystemColors.ControlText;
				defaultAppData.BorderAlpha = Alpha.Opaque;
				defaultAppData.TextHAlign = HAlign.Right;
				defaultAppData.TextVAlign = VAlign.Middle;

				this.CalendarLook.ResolveDayAppearance( date, ref appData, ref requestedProps, false, this.IsDayActive( date ), false, this.IsDayInAlternateMonth( date ), this.CalendarInfo, ref defaultAppData );
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				if ( !this.IsDayInAlternateMonth( date ) )
					appData.BackColor = SystemColors.Window;
				else
					appData.BackColor = SystemColors.ControlLight;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderAlpha ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BorderAlpha;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Right;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );

			// Font data is marked as resolved after the remaining font settings are applied, so a
			// caller does not resolve it again.
			requestedProps &= ~AppearancePropFlags.FontData;
		}

		/// <summary>
		/// Resolves the appearance of a day header.
		/// </summary>
		/// <param name="date">The date of the day.</param>
		/// <param name="appData">The appearance data to fill.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected internal override void ResolveDayHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.CalendarLook != null )
			{
				AppearanceData defaultAppData = new AppearanceData();
				defaultAppData.BorderColor = SystemColors.ControlText;
				defaultAppData.BorderAlpha = Alpha.Opaque;
				defaultAppData.TextHAlign = HAlign.Right;
				defaultAppData.TextVAlign = VAlign.Middle;
				defaultAppData.ImageHAlign = HAlign.Left;
				defaultAppData.ImageVAlign = VAlign.Middle;

				this.CalendarLook.ResolveDayHeaderAppearance( date, ref appData, ref requestedProps, false, this.IsDayActive( date ), this.IsDayInAlternateMonth( date ), this.CalendarInfo, ref defaultAppData );
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				if ( !this.IsDayInAlternateMonth( date ) )
					appData.BackColor = SystemColors.Window;
				else
					appData.BackColor = SystemColors.ControlLight;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appData.BorderColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BorderAlpha ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderAlpha ) )
			{
				appData.BorderAlpha = Alpha.Opaque;
				requestedProps &= ~AppearancePropFlags.BorderAlpha;
			}

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Right;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance of a selected day header.
		/// </summary>
		/// <param name="date">The date of the day.</param>
		/// <param name="appData">The appearance data to fill.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected internal override void ResolveSelectedDayHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// A selected header gets only what CalendarLook supplies. There is no fallback for
			// colors or alignment.
			AppearanceData defaultAppData = new AppearanceData();
			defaultAppData.ImageHAlign = HAlign.Left;
			defaultAppData.ImageVAlign = VAlign.Middle;

			if ( this.CalendarLook != null )
				this.CalendarLook.ResolveDayHeaderAppearance( date, ref appData, ref requestedProps, true, this.IsDayActive( date ), this.IsDayInAlternateMonth( date ), this.CalendarInfo, ref defaultAppData );
		}

		internal void ResolveWeekHeaderAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.CalendarLook != null )
			{
				AppearanceData defaultAppData = new AppearanceData();
				defaultAppData.BackColor = SystemColors.ControlLight;
				defaultAppData.BorderAlpha = Alpha.Opaque;

				Week week = this.CalendarInfo.GetWeek( date );

				this.CalendarLook.ResolveWeekHeaderAppearance( week.WeekNumber, date.Year, ref appData, ref requestedProps, ref defaultAppData );
			}

			this.ResolveRemainingFontSettings( ref appData, ref requestedProps );
		}

		/// <summary>
		/// Resolves the appearance of a selected day.
		/// </summary>
		/// <param name="date">The date of the day.</param>
		/// <param name="appData">The appearance data to fill.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected internal override void ResolveSelectedDayAppearance( System.DateTime date, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( this.CalendarLook != null )
				this.CalendarLook.ResolveDayAppearance( date, ref appData, ref requestedProps, true, this.IsDayActive( date ), false, this.IsDayInAlternateMonth( date ), this.CalendarInfo );
		}

		internal int GetNumberOfVisibleHeaders()
		{
			// Zero headers are reported when there is no visible weekday or no calendar data.
			if ( this.CalendarInfo == null || this.CalendarInfo.DaysOfWeek == null || this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay() == null )
				return 0;

			int count = 0;

			for ( int i = 0; i < 7; i++ )
			{
				if ( this.CalendarInfo.DaysOfWeek[(DayOfWeekEnum)i].Visible )
					count++;
			}

			// Saturday and Sunday share one header when compressed.
			if ( this.WeekendDisplayStyle == WeekendDisplayStyleEnum.Compressed
				&& this.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].Visible
				&& this.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].Visible )
				count--;

			return count;
		}

		internal System.DayOfWeek GetActualFirstVisibleDayOfWeek()
		{
			return this.firstVisibleDay.DayOfWeek;
		}

		internal System.DateTime GetFirstVisibleDayAsDateTime()
		{
			// The cached first visible day is used until something sets recalcFirstVisibleDay
			// again. Setters, the DaysOfWeek and FirstDayOfWeek changes, and the
			// WeekendDisplayStyle setter do that. Scrolling stores a value and clears the flag, so
			// the recalculation does not undo a scroll.
			if ( !this.recalcFirstVisibleDay )
				return this.firstVisibleDay;

			// With no CalendarInfo the value falls back to today. The flag stays set, so the value
			// is computed properly once CalendarInfo is assigned.
			if ( this.CalendarInfo == null )
			{
				this.firstVisibleDay = System.DateTime.Today;
				return System.DateTime.Today;
			}

			System.DateTime activeDate = this.CalendarInfo.ActiveDay.Date;
			System.DateTime date = new System.DateTime( activeDate.Year, activeDate.Month, 1 );

			DayOfWeek firstDOW = this.CalendarInfo.DaysOfWeek.GetFirstVisibleDay();

			// With no visible weekday there is no column to align to, so the active date is
			// returned without caching it.
			if ( firstDOW == null )
				return this.CalendarInfo.ActiveDay.Date;

			System.DayOfWeek firstDay = (System.DayOfWeek)firstDOW.DayOfTheWeek;

			// When weekends are compressed and the first visible weekday is Saturday or Sunday,
			// the first column is the next visible day after Sunday. The shared weekend cell is
			// never the leading column.
			if ( this.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
			{
				if ( firstDay == System.DayOfWeek.Saturday || firstDay == System.DayOfWeek.Sunday )
				{
					firstDOW = this.CalendarInfo.DaysOfWeek.GetNextVisibleDay( this.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].DayOfTheWeek );

					// No visible day after Sunday was found, so the view starts at the active date
					// and the recalculation flag stays set.
					if ( firstDOW == null )
					{
						this.firstVisibleDay = activeDate;
						return activeDate;
					}

					firstDay = (System.DayOfWeek)firstDOW.DayOfTheWeek;
				}
			}

			// Move back from the first of the month to the first visible day of the week.
			for ( int i = 1; i <= 7; i++ )
			{
				if ( date.DayOfWeek == firstDay )
					break;

				date = date.Subtract( TimeSpan.FromDays( 1 ) );
			}

			// Caches the result and clears the flag, so later calls return this value without
			// walking again.
			this.firstVisibleDay = date;
			this.recalcFirstVisibleDay = false;

			return date;
		}

		internal void InternalSetFirstVisibleDay( System.DateTime date )
		{
			this.firstVisibleDay = date;
			this.recalcFirstVisibleDay = false;
		}

		internal bool IsDayInAlternateMonth( System.DateTime date )
		{
			// Months alternate by whether the month number is odd or even, compared with the
			// active day's month. Example: with March active, February days use the alternate back
			// color and April days do too.
			return ( this.CalendarInfo.ActiveDay.Date.Month % 2 ) != ( date.Month % 2 );
		}

		internal DayUIElement FindDayUIElement( System.DateTime date )
		{
			MonthAreaUIElement monthAreaElement = null;

			foreach ( UIElement element in this.ControlUIElement.ChildElements )
			{
				if ( element is MonthAreaUIElement )
				{
					monthAreaElement = (MonthAreaUIElement)element;
					break;
				}
			}

			if ( monthAreaElement == null )
				return null;

			foreach ( UIElement weekElement in monthAreaElement.ChildElements )
			{
				if ( !( weekElement is WeekUIElement ) )
					continue;

				foreach ( UIElement element in weekElement.ChildElements )
				{
					DayUIElement dayElement = element as DayUIElement;

					// Matched by year, month and day, so the time part of the date is ignored.
					if ( dayElement != null
						&& date.Year == dayElement.Date.Year
						&& date.Month == dayElement.Date.Month
						&& date.Day == dayElement.Date.Day )
						return dayElement;
				}
			}

			return null;
		}

		internal ISelectableItem GetSelectableItem( UltraMonthViewSingleAction action, bool controlKeyDown, bool ShiftKeyDown )
		{
			Day day = null;
			System.DateTime date = this.CalendarInfo.ActiveDay.Date;
			System.TimeSpan ts;

			switch ( action )
			{
				// Each move asks GetDay to create the Day when needed (true). A null result means
				// the target date cannot be used, so null is returned and nothing is selected.
				case UltraMonthViewSingleAction.NextDay:
					date = this.GetNextVisibleDay( date );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.PreviousDay:
					date = this.GetPreviousVisibleDay( date );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.SameDayOfWeekInNextWeek:
					date = date.AddDays( 7 );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.SameDayOfWeekInPreviousWeek:
					ts = new System.TimeSpan( 7, 0, 0, 0, 0 );
					date = date.Subtract( ts );
					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.FirstDayInWeek:
					// The first column weekday is read from the cached first visible day, not from
					// the DaysOfWeek settings.
					System.DayOfWeek firstDayOfWeek = this.GetActualFirstVisibleDayOfWeek();
					ts = new System.TimeSpan( 1, 0, 0, 0, 0 );

					// The loop steps back before comparing, so it moves by at least one day and at
					// most seven.
					for ( int i = 0; i < 7; i++ )
					{
						date = date.Subtract( ts );

						if ( date.DayOfWeek == firstDayOfWeek )
							break;
					}

					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.LastDayInWeek:
					// The last column weekday is taken from the last day element shown on screen.
					System.DayOfWeek lastDayOfWeek = this.GetLastVisibleDayAsDateTime().DayOfWeek;

					for ( int i = 0; i < 7; i++ )
					{
						date = date.AddDays( 1 );

						if ( date.DayOfWeek == lastDayOfWeek )
							break;
					}

					day = this.CalendarInfo.GetDay( date, true );
					if ( day != null )
						return day;
					break;

				case UltraMonthViewSingleAction.ToggleDaySelection:
					return this.CalendarInfo.ActiveDay;
			}

			return null;
		}

		internal ISelectableItem GetNextVisibleActivity( bool previous )
		{
			// A Day pivot starts the search at the top of that day. An activity pivot starts just
			// past its own element: one pixel below for forward, one pixel above for backward.
			if ( this.pivotItem is Day )
			{
				Day day = this.pivotItem as Day;
				return this.GetNextVisibleActivity( day.Date, previous );
			}

			UIElement element = null;

			if ( this.pivotItem is Appointment )
			{
				Appointment appointment = this.pivotItem as Appointment;

				// The multi-day element is checked first. A single-day element is used only when
				// the appointment has no spanning bar.
				element = this.ControlUIElement.GetDescendant( typeof( MultiDayAppointmentUIElement ), appointment );
				if ( element == null )
					element = this.ControlUIElement.GetDescendant( typeof( SingleDayAppointmentUIElement ), appointment );

				if ( element != null )
				{
					if ( previous )
						return this.GetPreviousVisibleActivity( appointment.StartDateTime, new Point( element.Rect.Left, element.Rect.Top - 1 ) );

					return this.GetNextVisibleActivity( appointment.StartDateTime, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}
			else if ( this.pivotItem is Holiday )
			{
				Holiday holiday = this.pivotItem as Holiday;

				element = this.ControlUIElement.GetDescendant( typeof( MultiDayHolidayUIElement ), holiday );
				if ( element == null )
					element = this.ControlUIElement.GetDescendant( typeof( SingleDayHolidayUIElement ), holiday );

				if ( element != null )
				{
					if ( previous )
						return this.GetPreviousVisibleActivity( holiday.StartDate, new Point( element.Rect.Left, element.Rect.Top - 1 ) );

					return this.GetNextVisibleActivity( holiday.StartDate, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}
			else if ( this.pivotItem is Note )
			{
				Note note = this.pivotItem as Note;

				element = this.ControlUIElement.GetDescendant( typeof( NoteUIElement ), note );

				if ( element != null )
				{
					if ( previous )
						return this.GetPreviousVisibleActivity( note.Date, new Point( element.Rect.Left, element.Rect.Top - 1 ) );

					return this.GetNextVisibleActivity( note.Date, new Point( element.Rect.Left, element.Rect.Bottom + 1 ) );
				}
			}

			return null;
		}

		internal ISelectableItem GetNextVisibleActivity( System.DateTime startDate, bool previous )
		{
			DayUIElement dayElement = this.FindDayUIElement( startDate );

			if ( dayElement == null )
				return null;

			Point startPoint = new Point( dayElement.Rect.Left, dayElement.Rect.Top );

			if ( previous )
				return this.GetPreviousVisibleActivity( startDate, startPoint );

			return this.GetNextVisibleActivity( startDate, startPoint );
		}

		internal ISelectableItem GetNextVisibleActivity( System.DateTime startDate, Point startPoint )
		{
			System.DateTime date = this.RemoveTime( startDate );
			System.DateTime lastDate = this.RemoveTime( this.GetLastVisibleDayAsDateTime() );

			while ( date <= lastDate )
			{
				if ( this.CalendarInfo.DoesDateRangeHaveVisibleActivity( date ) )
				{
					DayUIElement dayElement = this.FindDayUIElement( date );

					if ( dayElement != null )
					{
						// Hit tests run down the day's vertical centre line, one pixel at a time,
						// so activities are found in the order they are drawn.
						int x = dayElement.Rect.Left + dayElement.Rect.Width / 2;
						int startY = dayElement.Rect.Top;

						// On the starting day, continue below the start point.
						if ( this.RemoveTime( startDate ) == this.RemoveTime( date ) )
							startY = startPoint.Y;

						for ( int y = startY; y < dayElement.Rect.Bottom; y++ )
						{
							Appointment appointment = this.GetAppointmentFromPoint( x, y );
							// Only activities that start on this day are returned, and never the
							// pivot itself. A multi-day item is reached only on its first day.
							if ( appointment != null && (object)appointment != (object)this.pivotItem
								&& this.RemoveTime( appointment.StartDateTime ) == this.RemoveTime( dayElement.Date ) )
								return appointment;

							Holiday holiday = this.GetHolidayFromPoint( x, y );
							if ( holiday != null && (object)holiday != (object)this.pivotItem
								&& this.RemoveTime( holiday.StartDate ) == this.RemoveTime( dayElement.Date ) )
								return holiday;

							Note note = this.GetNoteFromPoint( x, y );
							if ( note != null && (object)note != (object)this.pivotItem
								&& this.RemoveTime( note.Date ) == this.RemoveTime( dayElement.Date ) )
								return note;
						}
					}
				}

				// Days with no visible activity are skipped without any hit tests. The walk stops
				// after the last visible day.
				date = this.GetNextVisibleDay( date );
			}

			return null;
		}

		internal ISelectableItem GetPreviousVisibleActivity( System.DateTime startDate, Point startPoint )
		{
			System.DateTime date = this.RemoveTime( startDate );
			System.DateTime firstDate = this.RemoveTime( this.GetFirstVisibleDayAsDateTime() );

			while ( date >= firstDate )
			{
				if ( this.CalendarInfo.DoesDateRangeHaveVisibleActivity( date ) )
				{
					DayUIElement dayElement = this.FindDayUIElement( date );

					if ( dayElement != null )
					{
						int x = dayElement.Rect.Left + dayElement.Rect.Width / 2;
						int startY = dayElement.Rect.Bottom;

						// On the starting day, continue above the start point.
						if ( this.RemoveTime( startDate ) == this.RemoveTime( date ) )
							startY = startPoint.Y;

						// Backward scan from the bottom of the day upward. It stops before
						// reaching Top, so the top pixel row is not tested.
						for ( int y = startY; y > dayElement.Rect.Top; y-- )
						{
							Appointment appointment = this.GetAppointmentFromPoint( x, y );
							if ( appointment != null && (object)appointment != (object)this.pivotItem
								&& this.RemoveTime( appointment.StartDateTime ) == this.RemoveTime( dayElement.Date ) )
								return appointment;

							Holiday holiday = this.GetHolidayFromPoint( x, y );
							if ( holiday != null && (object)holiday != (object)this.pivotItem
								&& this.RemoveTime( holiday.StartDate ) == this.RemoveTime( dayElement.Date ) )
								return holiday;

							Note note = this.GetNoteFromPoint( x, y );
							if ( note != null && (object)note != (object)this.pivotItem
								&& this.RemoveTime( note.Date ) == this.RemoveTime( dayElement.Date ) )
								return note;
						}
					}
				}

				date = this.GetPreviousVisibleDay( date );
			}

			return null;
		}

		internal bool IsWeekendDay( System.DateTime date )
		{
			return date.DayOfWeek == System.DayOfWeek.Sunday || date.DayOfWeek == System.DayOfWeek.Saturday;
		}

		internal DayUIElement GetDayUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			MonthAreaUIElement monthAreaElement = 
				(MonthAreaUIElement)this.ControlUIElement.GetDescendant( typeof( MonthAreaUIElement ) );

			if ( monthAreaElement == null )
				return null;

			foreach ( UIElement element in monthAreaElement.ChildElements )
			{
				WeekUIElement weekElement = element as WeekUIElement;

				if ( weekElement == null )
					continue;

				foreach ( UIElement weekChild in weekElement.ChildElements )
				{
					DayUIElement dayElement = weekChild as DayUIElement;

					// Points are tested against day elements only. Appointments drawn across
					// several days still resolve to the day underneath.
					if ( dayElement != null && dayElement.PointInElement( point, false ) )
						return dayElement;
				}
			}

			return null;
		}

		internal WeekNumberUIElement GetWeekNumberUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			PreWeekAreaUIElement preWeekAreaElement = 
				(PreWeekAreaUIElement)this.mainElement.GetDescendant( typeof( PreWeekAreaUIElement ) );

			if ( preWeekAreaElement == null )
				return null;

			foreach ( UIElement element in preWeekAreaElement.ChildElements )
			{
				WeekNumberUIElement weekNumberElement = element as WeekNumberUIElement;

				if ( weekNumberElement != null && weekNumberElement.PointInElement( point ) )
					return weekNumberElement;
			}

			return null;
		}

		internal DayOfWeekHeaderUIElement GetDayOfWeekHeaderUIElementFromPoint( int x, int y )
		{
			Point point = new Point( x, y );

			DayOfWeekHeaderAreaUIElement headerAreaElement = 
				(DayOfWeekHeaderAreaUIElement)this.mainElement.GetDescendant( typeof( DayOfWeekHeaderAreaUIElement ) );

			if ( headerAreaElement == null )
				return null;

			foreach ( UIElement element in headerAreaElement.ChildElements )
			{
				DayOfWeekHeaderUIElement headerElement = element as DayOfWeekHeaderUIElement;

				if ( headerElement != null && headerElement.PointInElement( point ) )
					return headerElement;
			}

			return null;
		}

		internal UIElementBorderStyle GetResolvedBorderStyle()
		{
			// Default border styles resolve to fixed values: Inset for the control, Solid for days
			// and RaisedSoft for the headers.
			if ( this.borderStyleValue == UIElementBorderStyle.Default )
				return UIElementBorderStyle.Inset;

			return this.borderStyleValue;
		}

		internal UIElementBorderStyle GetResolvedBorderStyleDay()
		{
			if ( this.borderStyleDayValue == UIElementBorderStyle.Default )
				return UIElementBorderStyle.Solid;

			return this.borderStyleDayValue;
		}

		internal UIElementBorderStyle GetResolvedBorderStyleDayOfWeekHeader()
		{
			if ( this.borderStyleDayOfWeekHeader == UIElementBorderStyle.Default )
				return UIElementBorderStyle.RaisedSoft;

			return this.borderStyleDayOfWeekHeader;
		}

		internal UIElementBorderStyle GetResolvedBorderStyleWeekNumber()
		{
			if ( this.borderStyleWeekNumber == UIElementBorderStyle.Default )
				return UIElementBorderStyle.RaisedSoft;

			return this.borderStyleWeekNumber;
		}

		internal WeekendDisplayStyleEnum InternalGetWeekendDisplayStyle()
		{
			// Weekends can only be compressed when both weekend days are visible.
			if ( !this.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Saturday].Visible || !this.CalendarInfo.DaysOfWeek[DayOfWeekEnum.Sunday].Visible )
				return WeekendDisplayStyleEnum.Full;

			return this.WeekendDisplayStyle;
		}

		/// <summary>
		/// Dirties the child elements of the main element.
		/// </summary>
		/// <param name="invalidate">True to invalidate the element.</param>
		protected override void DirtyControlChildElements( bool invalidate )
		{
			this.mainElement.DirtyChildElements( invalidate );
		}

		internal string GetDayPortionOfDisplayString( int dayNumber )
		{
			try
			{
				char quote = '\'';
				string pattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
				// The " de " literal used in some long date patterns is turned into a space before
				// the pattern is searched.
				pattern = pattern.Replace( "' de '", " " );

				string dayString = dayNumber.ToString();

				// A pattern with no quoted literal has no text attached to the day, so only the
				// number is returned.
				if ( !UltraScheduleControlBase.ContainsChar( pattern, quote ) )
					return dayString;

				// Weekday names are removed so that only the day-of-month placeholder is left to
				// be found as 'd'.
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dddd", string.Empty, ref pattern );
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "ddd", string.Empty, ref pattern );

				if ( !UltraScheduleControlBase.ContainsChar( pattern, 'd' ) )
					return dayString;

				// "dd" becomes "d", so the placeholder is a single character and sits right next
				// to any literal.
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dd", "d", ref pattern );

				// Find the day placeholder that is not inside a literal.
				int dayPos = -1;

				for ( int i = 0; i < pattern.Length; i++ )
				{
					if ( pattern[i] == 'd' && !this.IsPartOfLiteralString( pattern, 'd', i ) )
					{
						dayPos = i;
						break;
					}
				}

				int literalStart = -1;
				int literalEnd = -1;

				if ( dayPos < pattern.Length - 1 )
				{
					// Look for a literal following the day.
					for ( int i = dayPos + 1; i < pattern.Length; i++ )
					{
						if ( pattern[i] == quote && literalStart < 0 )
							literalStart = i;

						if ( pattern[i] == quote && i > literalStart )
						{
							literalEnd = i;
							break;
						}
					}

					if ( literalStart > -1 && literalEnd > -1 )
					{
						// Literal text is added only when it touches the day placeholder, either
						// just before or just after it. Example: in "d'x' MMMM" with day 5, the
						// result is "5x".
						if ( dayPos != literalStart - 1 && dayPos != literalEnd + 1 )
							return dayString;

						return dayString + pattern.Substring( literalStart + 1, literalEnd - literalStart - 1 );
					}

					if ( literalStart < 0 && literalEnd < 0 )
					{
						// A day within the first two characters cannot have a quoted literal
						// before it.
						if ( dayPos < 2 )
							return dayString;

						// Look for a literal preceding the day.
						for ( int i = dayPos - 1; i >= 0; i-- )
						{
							if ( pattern[i] == quote && literalEnd < 0 )
								literalEnd = i;

							if ( pattern[i] == quote && i < literalEnd )
							{
								literalStart = i;
								break;
							}
						}

						if ( literalStart > -1 && literalEnd > -1 )
						{
							if ( dayPos != literalStart - 1 && dayPos != literalEnd + 1 )
								return dayString;

							// The literal before the day is put in front of the number.
							return pattern.Substring( literalStart + 1, literalEnd - literalStart - 1 ) + dayString;
						}
					}
				}

				return dayString;
			}
			catch
			{
				// Any failure while reading the pattern falls back to the plain day number.
				return dayNumber.ToString();
			}
		}

		internal bool IsPartOfLiteralString( string text, char character, int pos )
		{
			char quote = '\'';
			int literalStart = -1;
			int literalEnd = -1;

			// Quotes are paired from left to right. A position is inside a literal only when it is
			// strictly between an opening quote and its closing quote.
			for ( int i = 0; i < text.Length; i++ )
			{
				if ( text[i] == quote && literalStart < 0 )
					literalStart = i;

				if ( text[i] == quote && i > literalStart )
					literalEnd = i;

				if ( literalStart > -1 && literalEnd > -1 )
				{
					if ( literalStart < pos && literalEnd > pos )
						return true;

					literalStart = -1;
					literalEnd = -1;
				}
			}

			return false;
		}


		/// <summary>
		/// Handles CalendarLook change events by invalidating the display element since a change
		/// to the CalendarLook requires to repaint the monthview.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnCalendarLookChanged( object sender, CalendarLookChangedEventArgs args )
		{
			this.ControlUIElement.DirtyChildElements( true );	

			// Set the scroll bar appearance to the CalendarLook.
			if ( args.PropChangeInfo.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)args.PropChangeInfo.PropId;

				switch( propId )
				{
					case PropertyIds.ScrollBarLook:

						// The scrollbar look is copied only when the CalendarLook property itself
						// changed. Changes triggered from nested objects do not copy it.
						if ( args.PropChangeInfo.Trigger == null && this.scrollBar != null )
							this.scrollBar.ScrollBarLook = this.CalendarLook.ScrollBarLook;
						break;
				}
			}
		}

		/// <summary>
		/// Handles CalendarInfo change events like Days, Appointments, etc, by invalidating
		/// the display element so the monthview will get repainted.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnCalendarInfoChanged( object sender, CalendarInfoChangedEventArgs args )
		{
			if( this.ControlUIElement == null )
				return;

			MonthAreaUIElement monthAreaElement = 
				(MonthAreaUIElement)this.ControlUIElement.GetDescendant( typeof( MonthAreaUIElement ) );

			if( monthAreaElement == null )
				return;

			PropertyIds propId = (PropertyIds)args.PropChangeInfo.PropId;

			switch ( propId )
			{
				case PropertyIds.Appointments:
				case PropertyIds.Holidays:
				case PropertyIds.Notes:

					// Set recalc to true when data source members are changed
					this.ControlUIElement.DirtyChildElements();
					break;
				
				case PropertyIds.DaysOfWeek:

					// A change to the visible weekdays or the first day of the week moves the week
					// start. The first visible day is recalculated, and the thumb reference date
					// is reset to it.
					this.recalcFirstVisibleDay = true;

					this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();

					this.ControlUIElement.DirtyChildElements( true );
					break;

				case PropertyIds.Day:
					break;

				case PropertyIds.YearsList:
				case PropertyIds.DaysOfMonth:
				case PropertyIds.DaysOfYear:
					
					// If a DaysOfMonth, DaysOfYear or YearsList changed, find the corresponding
					// DayUIElement and invalidate it.

					DayUIElement dayUIElement;
					Day day = null;
					day = (Day)args.PropChangeInfo.FindSource( typeof(Day) );
					
					// A change tied to a single day repaints only that day's element and returns
					// early. Otherwise the whole month area is rebuilt.
					if (day != null)
					{
						dayUIElement = FindDayUIElement( day.Date );
						if ( dayUIElement != null )
							dayUIElement.DirtyChildElements( true );
						return;
					}
					
					monthAreaElement.DirtyChildElements( true );
					break;

				case PropertyIds.FirstDayOfWeek:
					
					this.recalcFirstVisibleDay = true;

					this.firstScrollDate = this.GetFirstVisibleDayAsDateTime();

					this.ControlUIElement.DirtyChildElements( true );
					break;

				case PropertyIds.SelectedDays:

					// No need to invalidates the headers explicitly, since headers are updated from the
					// selection strategy and the ensure sequentiatly applied selection modification.
					if ( monthAreaElement == null )
						break;

					monthAreaElement.DirtyChildElements();
					break;

				case PropertyIds.SelectedAppointments:
				case PropertyIds.SelectedHolidays:
				case PropertyIds.SelectedNotes:

					this.ControlUIElement.DirtyChildElements( true );
					break;

				case PropertyIds.SelectTypeDay:
					this.ResetSelectionStrategyDay();
					break;

				case PropertyIds.SelectTypeActivity:
					this.ResetSelectionStrategyActivity();
					break;

				case PropertyIds.ActiveDay:

					// Get day at the previous point
					DayUIElement oldDayElement = this.FindDayUIElement( this.previousActiveDay );

					// Invalidate old day element
					if (null != oldDayElement)
						oldDayElement.DirtyChildElements();

					// If the new active day was set, scroll it into view.
					this.ScrollDayIntoView( this.CalendarInfo.ActiveDay.Date );
					this.previousActiveDay = this.CalendarInfo.ActiveDay.Date;

					break;

				case PropertyIds.MonthsOfYear:

					this.ControlUIElement.DirtyChildElements();
					break;

				case PropertyIds.MaxSelectedDays:

					this.ControlUIElement.DirtyChildElements();
					break;

				case PropertyIds.WeeksOfYear:

					this.ControlUIElement.DirtyChildElements();
					break;

				case PropertyIds.Appearances:
					this.ControlUIElement.DirtyChildElements();
					break;

				default:
					this.ControlUIElement.DirtyChildElements();
					break;
			}
		}


		/// <summary>
		/// Handles s scroll Value Change event for both this control and the horizScrollBar.
		/// Displays the first visible date in the scrollbar's thumb tip.
		/// </summary>
		/// <param name="sender">Unused.</param>
		/// <param name="args">Unused.</param>
		protected override void OnScrollValueChanged( object sender, EventArgs args )
		{
			// A scroll that was refused or cancelled puts the thumb back to where it was before.
			// The flag is cleared so the next value change is handled normally.
			if( this.scrollActionCanceled )
			{
				this.scrollBar.Value = this.lastScrollValue;
				this.scrollActionCanceled = false;
				return;
			}

			System.DateTime date = this.firstScrollDate;

			// The thumb tip maps the thumb position back to a date. Example: a value of 57 against
			// the middle of 54 shows firstScrollDate plus 3 weeks (21 days).
			int midVal = ( this.scrollBar.Maximum - this.scrollBar.Minimum )
				/ 2;
			int weeks = Math.Abs( this.scrollBar.Value - midVal );

			if ( this.scrollBar.Value > midVal )
				date = date.AddDays( weeks * 7 );

			if( this.scrollBar.Value < midVal )
				date = date.Subtract( TimeSpan.FromDays( weeks * 7 ) );

			try 
			{ 
				// The "d" short-date format can throw for some cultures or calendars. The fallback
				// uses the default DateTime format so the tip still shows something.
				this.scrollTip.ToolTipText = date.ToString( "d" ); 
			}
			catch( Exception )
			{ 
				this.scrollTip.ToolTipText = date.ToString();
			}
		}

        
        private void SetThumbPositionFromDate( System.DateTime firstVisibleDate )
        {
            // Reverse of the thumb mapping. Example: 70 days after firstScrollDate gives 10 weeks,
            // so the value is 54 + 10 = 64, clamped to the scrollbar range.
            System.TimeSpan ts = firstVisibleDate.Subtract( firstScrollDate );
            int midVal = ( this.scrollBar.Maximum - this.scrollBar.Minimum ) / 2;
            // Integer division drops partial weeks, and a negative span gives a negative week
            // count, which moves the value below the middle.
            int weeks = ts.Days / 7;

            if ( ts.Days > 0 )
            {
                this.scrollBar.Value = Math.Min( midVal + weeks, this.scrollBar.Maximum );
                return;
            }

            // A zero-day difference leaves the thumb as it is. The middle is not set again here.
            if ( ts.Days < 0 )
                this.scrollBar.Value = Math.Max( midVal + weeks, this.scrollBar.Minimum );
        }

		/// <summary>
		/// Handles scroll events from either the hardware scrollbar.
		/// </summary>
		/// <param name="sender">Unused.</param>
		/// <param name="args">Unused.</param>
		protected override void OnInternalScroll( object sender, ScrollEventArgs args )
		{
			// Give users a chance to cancel.
			switch( args.Type )
			{
				case ScrollEventType.SmallDecrement:
				case ScrollEventType.SmallIncrement:
				case ScrollEventType.LargeDecrement:
				case ScrollEventType.LargeIncrement:
				case ScrollEventType.ThumbPosition:
				case ScrollEventType.ThumbTrack:
				case ScrollEventType.First:
				case ScrollEventType.Last:
					{
						BeforeScrollEventArgs beforeArgs = new BeforeScrollEventArgs( this, args.Type );
						this.OnBeforeScroll( beforeArgs );

						if ( beforeArgs.Cancel )
						{
							this.scrollActionCanceled = true;
							return;
						}

						this.scrollActionCanceled = false;
						break;
					}
			}



			int weeks   = 0;
			bool backward  = false;

			switch ( args.Type )
			{
				case ( ScrollEventType.First ):

					// For First and Last this thumb distance is only a starting value. The week
					// count is worked out again from dates in the next switch.
					weeks = this.scrollBar.Value - this.scrollBar.Minimum;
					backward  = true;
					break;

				case ( ScrollEventType.Last ) :

					weeks = this.scrollBar.Maximum - this.scrollBar.Value;
					backward = false;
					break;

				case ( ScrollEventType.SmallIncrement ) :

					weeks = this.ScrollChangeSmall;
					backward = false;
					break;

				case ( ScrollEventType.SmallDecrement ) :

					weeks = this.ScrollChangeSmall;
					backward = true;
					break;

				case ( ScrollEventType.LargeDecrement ):

					weeks = this.ScrollChangeLarge;
					backward  = true;
					break;

				case ( ScrollEventType.LargeIncrement ):

					weeks = this.ScrollChangeLarge;   
					backward = false;
					break;

				case ( ScrollEventType.ThumbPosition ):

					int midVal = ( this.scrollBar.Maximum - this.scrollBar.Minimum )
						/ 2;
					int wks = Math.Abs( this.scrollBar.Value - midVal );
					System.DateTime date = this.firstScrollDate;

					if ( this.scrollBar.Value > midVal )
						date = date.AddDays( wks * 7 );

					if ( this.scrollBar.Value < midVal )
						date = date.Subtract( TimeSpan.FromDays( wks * 7 ) );

					// Check that the date we are going to is within the range.
					//
					if (date >= CalendarInfo.MinDate && date <= CalendarInfo.MaxDate)
					{
						this.InternalSetFirstVisibleDay(date);
						this.recalcFirstVisibleDay = false;
	
						this.mainElement.DirtyChildElements( true );
					}
					else
					{
						// Determine limit date.
						//
						System.DateTime limitDate = System.DateTime.Today;
						if (date > CalendarInfo.MaxDate)
							limitDate = GetFirstVisibleDateInWeekFromDate(CalendarInfo.MaxDate);

						if (date < CalendarInfo.MinDate)
							limitDate = GetFirstVisibleDateInWeekFromDate(CalendarInfo.MinDate);

						this.InternalSetFirstVisibleDay(limitDate);
						this.SetThumbPositionFromDate(limitDate);

						// Make sure the thumb is where it needs to be.
						args.NewValue = this.scrollBar.Value;
						this.mainElement.DirtyChildElements();
					}


					break;


				case ScrollEventType.ThumbTrack:	

					midVal  = ( this.scrollBar.Maximum - this.scrollBar.Minimum ) / 2;
					wks       = Math.Abs( this.scrollBar.Value - midVal );

					date  = this.firstScrollDate;

					if ( this.scrollBar.Value > midVal )
						date = date.AddDays( wks * 7 );

					if ( this.scrollBar.Value < midVal )
						date = date.Subtract( TimeSpan.FromDays( wks * 7 ) );

					this.scrollTip.ToolTipText = date.ToString( "d" );
					
					// The date tip follows the cursor. It is moved 100 pixels to the left when
					// there is room, so it does not sit under the pointer.
					System.Drawing.Point thumbTip = Cursor.Position;

					if ( thumbTip.X > 100 )
						thumbTip.X = thumbTip.X - 100;

					this.scrollTip.BackColor = SystemColors.Info;
					
					// invalid date
					if ( date < CalendarInfo.MinDate || date > CalendarInfo.MaxDate )
						this.scrollTip.ForeColor = SystemColors.GrayText;					
					else
						this.scrollTip.ForeColor = SystemColors.InfoText;											
						
					// The tip is shown only when a drag starts. The flag keeps it from being shown
					// again on every ThumbTrack, and EndScroll hides it.
					if ( !this.isDraggingScrollThumb )
						this.scrollTip.Show( thumbTip );

					this.isDraggingScrollThumb = true;

					break;

				case ScrollEventType.EndScroll: 

					if ( this.isDraggingScrollThumb )
					{
						this.scrollTip.Hide();
						this.isDraggingScrollThumb = false;
					}

					break;
			}

			switch ( args.Type )
			{
				case ( ScrollEventType.First ) :
				case ( ScrollEventType.Last ) :
				{
					System.DateTime date = this.GetFirstVisibleDayAsDateTime();
					System.TimeSpan ts = new System.TimeSpan();
					System.DateTime limitDate = new DateTime();

					if (args.Type == ScrollEventType.First)
					{
						// The earliest thumb date is limited to MinDate and then aligned to a week
						// start, so the scroll distance is a whole number of weeks.
						limitDate = this.GetEarliestThumbDate();
						if (limitDate < CalendarInfo.MinDate)
							limitDate = CalendarInfo.MinDate;

						limitDate = GetFirstVisibleDateInWeekFromDate(limitDate);
						ts = date.Subtract(limitDate);
					}
						
					if (args.Type == ScrollEventType.Last)
					{
						limitDate = this.GetLatestThumbDate();
						if (limitDate > CalendarInfo.MaxDate)
							limitDate = CalendarInfo.MaxDate;

						limitDate = GetFirstVisibleDateInWeekFromDate(limitDate);
						ts = limitDate.Subtract(date);
					}

					// Convert to whole weeks. Whole week since we use GetFirstVisibleDayInWeek
					weeks = ts.Days / 7;

					// Events are not raised here (false) because BeforeScroll was already raised
					// above, and AfterScroll is raised at the end of this method.
					this.ScrollControl( weeks, backward, args.Type, false );
				}
					break;

				case ( ScrollEventType.SmallDecrement ):
				case ( ScrollEventType.SmallIncrement ):
				case ( ScrollEventType.LargeDecrement ):
				case ( ScrollEventType.LargeIncrement ):
				{
					this.ScrollControl( weeks, backward, args.Type, false );
				}
					break;
			}



			// EndScroll and cancelled scrolls get no AfterScroll. For them, the thumb position
			// reported back to the scrollbar is forced to the current value.
			if ( !this.scrollActionCanceled && args.Type != ScrollEventType.EndScroll )
			{
				AfterScrollEventArgs afterArgs = new AfterScrollEventArgs( this, args.Type );
				this.OnAfterScroll( afterArgs );
			}
			else
			{
				this.scrollActionCanceled = false;
				args.NewValue = this.scrollBar.Value;
			}
		}

		/// <summary>
		/// Gets rectangle for the header area.
		/// </summary>
		/// <returns></returns>
		protected internal override Rectangle GetGenericHeaderRect()
		{
			Rectangle rect = new Rectangle( 0, 0, this.Width, this.GetRequiredHeaderHeight() );
			return rect;
		}
		
		/// <summary>
		/// Returns required height of the header area.
		/// </summary>
		/// <returns></returns>
		protected internal override int GetRequiredHeaderHeight()
		{
			// Get the required height for DayOfWeek strings and images

			int	requiredStringHeight = 0,
				requiredImageHeight  = 0;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags		= AppearancePropFlags.Image |
				AppearancePropFlags.FontData;
			
			for( int i = 0; i <= 6; ++i )
			{
				DayOfWeek dow = this.CalendarInfo.DaysOfWeek[(DayOfWeekEnum)i];

				this.ResolveDayOfWeekHeaderAppearance( ref dow, ref appData, ref flags );

				// A string is measured only when the resolved point size is larger than the height
				// kept so far. The measured height of the long description then becomes the new
				// value.
				if( appData.FontData.SizeInPoints > requiredStringHeight )
				{
					Size stringSize = base.MeasureString( dow.LongDescriptionResolved, dow );
					requiredStringHeight = stringSize.Height;
				}

				if( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				{
					Image image = appData.Image as Image;

					if( image != null && image.Height > requiredImageHeight )
						requiredImageHeight = image.Height;
				}
			}

			int finalHeight = Math.Max( requiredStringHeight, requiredImageHeight );

			if( finalHeight > 0 )
			{
				// Heights under 20 pixels get 6 extra pixels for borders. Example: a 14-pixel
				// string gives a 20-pixel header.
				if( finalHeight < 20 )
					finalHeight += 6;

				return finalHeight;
			}
			else
			{
				// There is no DayOfWeek header, so return height of the Font 
				// plus some room for UIElement borders
				finalHeight = this.MeasureString( "Wj", this ).Height;
				// PERF: Minimum height makes mouse selection with 4 weeks possible
				if( finalHeight < 20 )
					finalHeight += 6;
				return finalHeight;
			}
		}


		/// <summary>
		/// Gets width for the pre-week area that holds the week numbers.
		/// </summary>
		/// <returns></returns>
		protected internal override int GetPreWeekAreaWidth()
		{
			if( !this.WeekNumbersVisible )
				return 0;

			// The week-number column is as wide as two wide characters in the control font. The
			// reference graphics are disposed right after measuring.
			Graphics graphics = DrawUtility.CreateReferenceGraphics(this);
			int requiredSize = graphics.MeasureString( "WW", this.Font ).ToSize().Width;
			graphics.Dispose();

			return requiredSize;
		}
	}
}
