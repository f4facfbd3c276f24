using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSchedule 
{
	#region UltraCalendarComboEvents
	/// <summary>
	/// Indicates CalendarCombo Event.
	/// </summary>
	public enum CalendarComboEventIds
	{
		/// <summary>Identifies the event by which a drop-down list is about to open. Raised by calling base class' <See cref="Infragistics.Win.Misc.EditorWithCombo.OnBeforeDropDown"/> method, and can be cancelled.
		/// </summary>
		BeforeDropDown = 0,

		/// <summary>Identifies the event raised after a drop-down list opens. Raised by calling the base class' <See cref="Infragistics.Win.Misc.EditorWithCombo.OnAfterDropDown"/> method.
		/// </summary>
		AfterDropDown,

		/// <summary>Identifies the event raised after a drop-down list closes. Raised by calling the base class' <See cref="Infragistics.Win.Misc.EditorWithCombo.OnAfterCloseUp"/> method.
		/// </summary>
		AfterCloseUp,

		/// <summary>Identifies the event raised when Validation fails. Raised after <see cref="UltraCalendarComboValidationEventHandler"/> method is called if validation fails. Used internally by <see cref="UltraCalendarCombo"/>Can be cancelled. It is not possible to cancel the underlying <see cref="Infragistics.Win.Validator.ValidationError"/> 
		/// </summary>
		ValidationError,

		/// <summary>Identifies the event raised before the months are about to scroll in/out of view.
		/// </summary>
		BeforeMonthScroll,

		/// <summary>Identifies the event raised when a tool tip is about to be displayed over a day in the Calendar.
		/// </summary>
		BeforeDisplayDayToolTip,

		/// <summary>Identifies the event raised after the displayed months have been scrolled into/out of view and the view has been updated accordingly.
        /// </summary>
		AfterMonthScroll,

		/// <summary>Identifies the event raised when the VisibleMonths has changed. VisibleMonthsChanged will be fired 
		/// whenever the a navigation has changed which caused a new month to be visible
		/// when a new month was added or when scolling using the scroll bar.
		/// EventArgs does not contain the visible months as months can be removed/hidden without invoking any navigation.
		/// </summary>
		VisibleMonthsChanged,

		/// <summary>Identifies the event raised before the month popup is about to be displayed,
		/// can be cancelled.
		/// BeforeDisplayMonthPopup will be fired whenever we are about to show a popup where the default item is showing the years for a month.
		/// </summary>
		BeforeDisplayMonthPopup,

		/// <summary>Identifies the event raised after the month popup is displayed;
		/// AfterDisplayMonthPopup will be fired whenever we show a popup where the default item is showing the years for a month.
		/// </summary>
		AfterDisplayMonthPopup,

		/// <summary>Identifies the event raised by the internal calendar before the calendar spins up or down, i.e. add one or more months to the display.
		/// can be cancelled.
		/// </summary>
		BeforeSpin,

		/// <summary>Identifies the event raised after the calendar spins up or down and adjust the view accordingly.
		/// </summary>
		AfterSpin,

		/// <summary>Identifies the event raised when the <see cref="UltraCalendarCombo.Value"/> has changed.
		/// </summary>
		ValueChanged,

		/// <summary>Identifies the event raised when the <see cref="UltraCalendarCombo.Text"/> has changed.
		/// </summary>
		TextChanged,

		BeforeCloseUp,

		BeforeCloseDropDown,

		AfterCloseDropDown,

		AfterDropDownCalculator,

		AfterCloseDropDownCalculator,

		BeforeEnterEditMode,

		AfterEnterEditMode,

		BeforeExitEditMode,

		AfterExitEditMode
	}
	#endregion

	#region CalendarInfoEvents
	/// <summary>
	/// Indicates CalendarInfo Event.
	/// </summary>
	public enum CalendarInfoEventIds
	{
		/// <summary>Indicates CalendarInfo AfterActiveDayChanged event
		/// </summary>
		AfterActiveDayChanged = 0,

		/// <summary>Indicates CalendarInfo BeforeActiveDayChanged event
		/// </summary>
		BeforeActiveDayChanged = 1,

		/// <summary>Indicates CalendarInfo ChangedEventId event
		/// </summary>
		CalendarInfoChanged = 2,

		/// <summary>Indicates CalendarInfo ChangedInitializeDay event
		/// </summary>
		InitializeDay = 3,

		/// <summary>Indicates CalendarInfo InitializeWeek event
		/// </summary>
		InitializeWeek = 4,

		/// <summary>Indicates CalendarInfo InitializeMonth event
		/// </summary>
		InitializeMonth = 5,

		/// <summary>Indicates CalendarInfo InitializeYear event
		/// </summary>
		InitializeYear = 6,

		/// <summary>Indicates CalendarInfo BeforeDisplayAppointmentDialog event
		/// </summary>
		BeforeDisplayAppointmentDialog = 7,

		/// <summary>Indicates CalendarInfo AfterCloseAppointmentDialog event
		/// </summary>
		AfterCloseAppointmentDialog = 8,

		/// <summary>Indicates CalendarInfo BeforeDisplayReminderDialog event
		/// </summary>
		BeforeDisplayReminderDialog = 9,

		/// <summary>Indicates CalendarInfo AfterCloseReminderDialog event
		/// </summary>
		AfterCloseReminderDialog = 10,

		/// <summary>Indicates CalendarInfo BeforeInvokeAppointmentAction event
		/// </summary>
		BeforeInvokeAppointmentAction = 11,

		/// <summary>Indicates CalendarInfo AfterInvokeAppointmentAction event
		/// </summary>
		AfterInvokeAppointmentAction = 12,

		/// <summary>Indicates CalendarInfo BeforeSelectedNotesChange event
		/// </summary>
		BeforeSelectedNotesChange = 13,

		/// <summary>Indicates CalendarInfo AfterSelectedNotesChange event
		/// </summary>
		AfterSelectedNotesChange = 14,

		/// <summary>Indicates CalendarInfo BeforeSelectedHolidaysChange event
		/// </summary>
		BeforeSelectedHolidaysChange = 15,

		/// <summary>Indicates CalendarInfo AfterSelectedHolidaysChange event
		/// </summary>
		AfterSelectedHolidaysChange = 16,

		/// <summary>Indicates CalendarInfo BeforeSelectedAppointmentsChange event
		/// </summary>
		BeforeSelectedAppointmentsChange = 17,

		/// <summary>Indicates CalendarInfo AfterSelectedAppointmentsChange event
		/// </summary>
		AfterSelectedAppointmentsChange = 18,

		/// <summary>Indicates CalendarInfo BeforeAppointmentAdded event
		/// </summary>
		BeforeAppointmentAdded= 19,

		/// <summary>Indicates CalendarInfo AfterAppointmentAdded event
		/// </summary>
		AfterAppointmentAdded = 20,

		/// <summary>Indicates CalendarInfo BeforeAppointmentRemoved event
		/// </summary>
		BeforeAppointmentRemoved = 21,

		/// <summary>Indicates CalendarInfo AfterAppointmentRemoved event
		/// </summary>
		AfterAppointmentRemoved = 22,

		/// <summary>Indicates CalendarInfo BeforeNoteAdded event
		/// </summary>
		BeforeNoteAdded = 23,

		/// <summary>Indicates CalendarInfo AfterNoteAdded event
		/// </summary>
		AfterNoteAdded = 24,

		/// <summary>Indicates CalendarInfo BeforeNoteRemoved event
		/// </summary>
		BeforeNoteRemoved = 25,

		/// <summary>Indicates CalendarInfo AfterNoteRemoved event
		/// </summary>
		AfterNoteRemoved = 26,

		/// <summary>Indicates CalendarInfo BeforeHolidayAdded event
		/// </summary>
		BeforeHolidayAdded = 27,

		/// <summary>Indicates CalendarInfo AfterHolidayAdded event
		/// </summary>
		AfterHolidayAdded = 28,

		/// <summary>Indicates CalendarInfo BeforeHolidayRemoved event
		/// </summary>
		BeforeHolidayRemoved = 29,

		/// <summary>Indicates CalendarInfo AfterHolidayRemoved event
		/// </summary>
		AfterHolidayRemoved = 30,

		/// <summary>Indicates CalendarInfo BeforeSelectedDateRangeChange event
		/// </summary>
		BeforeSelectedDateRangeChange = 31,

		/// <summary>Indicates CalendarInfo AfterSelectedDateRangeChange event
		/// </summary>
		AfterSelectedDateRangeChange = 32,

		/// <summary>Indicates CalendarInfo ValidateAppointment event
		/// </summary>
		ValidateAppointment = 33,


		/// <summary>
		/// Used by the <see cref="Infragistics.Win.EventManagerBase"/> to discover the largest enumberical value
		/// for the enumeration so it can size internal storage appropriately after a large number of events has been defined.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		LastEventId = 33
	}
	#endregion

	#region CalendarLookEvents

	/// <summary>
	/// Indicates CalendarLook Event.
	/// </summary>
	public enum CalendarLookEventIds
	{
		/// <summary>Indicates CalendarLook ChangedEventId event
		/// </summary>
		CalendarLookChanged = 0,

		Invalid = -1,
	}
	#endregion
    
	#region DayViewEvents

	/// <summary>
	/// Indicates DayView Event.
	/// </summary>
	public enum DayViewEventIds
	{
		/// <summary>Indicates BeforeAppointmentEdited event
		/// </summary>
		BeforeAppointmentEdited = 0,

		/// <summary>Indicates AfterAppointmentEdited event
		/// </summary>
		AfterAppointmentEdited = 1,

		/// <summary>Indicates BeforeDisplayPopupMenu event
		/// </summary>
		BeforeDisplayPopupMenu = 2,
                
		/// <summary>Indicates AfterDisplayPopupMenu event
		/// </summary>
		AfterDisplayPopupMenu = 3,
                
		/// <summary>Indicates BeforeAppointmentsMoved event
		/// </summary>
		BeforeAppointmentsMoved = 4,
                
		/// <summary>Indicates AfterAppointmentsMoved event
		/// </summary>
		AfterAppointmentsMoved = 5,
                
		/// <summary>Indicates BeforeAppointmentResized event
		/// </summary>
		BeforeAppointmentResized = 6,
                
		/// <summary>Indicates AfterAppointmentResized event
		/// </summary>
		AfterAppointmentResized = 7,
                
		/// <summary>Indicates BeforeTimeSlotSelectionChanged event
		/// </summary>
		BeforeTimeSlotSelectionChanged = 8,
                
		/// <summary>Indicates AfterTimeSlotSelectionChanged event
		/// </summary>
		AfterTimeSlotSelectionChanged = 9,
                
		/// <summary>Indicates BeforeAppointmentToolTipDisplayed event
		/// </summary>
		BeforeAppointmentToolTipDisplayed = 10,
                
		/// <summary>Indicates BeforeAppointmentsDeleted event
		/// </summary>
		BeforeAppointmentsDeleted = 11,
                
		/// <summary>Indicates AfterAppointmentsDeleted event
		/// </summary>
		AfterAppointmentsDeleted = 12,
                
		/// <summary>Indicates BeforeScroll event
		/// </summary>
		BeforeScroll = 13,
                
		/// <summary>Indicates AfterScroll event
		/// </summary>
		AfterScroll = 14,

		BeforeDayViewScroll = BeforeScroll,

		AfterDayViewScroll = AfterScroll,

		BeforeSelectionChanged = 15,

		AfterSelectionChanged = 16,

		BeforeActiveDateChanged = 17,

		AfterActiveDateChanged = 18
	}

	#endregion
                
	#region MonthViewMultiEventGroups

	/// <summary>
	/// Indicates MonthViewMulti Event.
	/// </summary>
	public enum MonthViewMultiEventIds
	{
		#region Existing event ids
        /// <summary>Indicates BeforeDisplayDayToolTip event from MonthViewMulti event group
		/// </summary>
		BeforeDisplayDayToolTip = 0,

		/// <summary>Indicates BeforeMonthScroll event from MonthViewMulti event group
		/// </summary>
		BeforeMonthScroll = 1,

		/// <summary>Indicates AfterMonthScroll event from MonthViewMulti event group
		/// </summary>
		AfterMonthScroll = 2,

		/// <summary>Indicates VisibleMonthsChanged event from MonthViewMulti event group
		/// </summary>
		VisibleMonthsChanged = 3,

		/// <summary>Indicates BeforeDisplayMonthPopup event from MonthViewMulti event group
		/// </summary>
		BeforeDisplayMonthPopup = 4,
		/// <summary>Indicates AfterDisplayMonthPopup event from MonthViewMulti event group
		/// </summary>
		AfterDisplayMonthPopup = 5,
		/// <summary>Indicates BeforeDisplayContextMenu event from MonthViewMulti event group
		/// </summary>
		BeforeDisplayContextMenu = 6,

		/// <summary>Indicates AfterDisplayContextMenu event from MonthViewMulti event group
		/// </summary>
		AfterDisplayContextMenu = 7,
		#endregion

		BeforeGotoNextMonth = 8,

		AfterGotoNextMonth = 9,

		BeforeGotoPrevMonth = 10,

		AfterGotoPrevMonth = 11,

	}

	#endregion

	#region CalendarInfoEventGroups
	/// <summary>
	/// Identifies the events specific to the <see cref="CalendarInfo"/> object.
	/// </summary>
	public enum CalendarInfoEventGroups
	{
		/// <summary>
		/// Specifies all the events.
		/// </summary>
		AllEvents = 0,

		/// <summary>
		/// Specifies all the Before events.
		/// </summary>
		BeforeEvents,

		/// <summary>
		/// Specifies all the After events.
		/// </summary>
		AfterEvents
	}
	#endregion

	#region CalendarLookEventGroups

	/// <summary>
	/// Indicates CalendarLook Event.
	/// </summary>
	public enum CalendarLookEventGroups
	{
		/// <summary> This value specifies all events.
		/// </summary>
		AllEvents = 0,
		/// <summary>
		/// This value specifies all before events.
		/// </summary>
		BeforeEvents = 1,
		/// <summary>
		/// This value specifies all after events.
		/// </summary>
		AfterEvents = 2
	}
	#endregion

	#region DayViewEventGroups

	/// <summary>
	/// Identifies the events specific to the <see cref="UltraDayView"/> object.
	/// </summary>
	public enum DayViewEventGroups
	{
		/// <summary>
		/// Specifies all the events.
		/// </summary>
		AllEvents = 0,

		/// <summary>
		/// Specifies all the Before events.
		/// </summary>
		BeforeEvents,

		/// <summary>
		/// Specifies all the After events.
		/// </summary>
		AfterEvents
	}
	#endregion
  

    #region MonthViewMultiEventGroups

    /// <summary>
    /// Identifies the events specific to the <see cref="UltraMonthViewMulti"/> object.
    /// </summary>
	public enum MonthViewMultiEventGroups
    {
		/// <summary>
		/// Specifies all the events.
		/// </summary>
		AllEvents = 0,

		/// <summary>
		/// Specifies all the Before events.
		/// </summary>
		BeforeEvents,

		/// <summary>
		/// Specifies all the After events.
		/// </summary>
		AfterEvents,
    }
    #endregion    

	#region CalendarComboEventGroups
	/// <summary>
	/// Identifies the events specific to the <see cref="UltraCalendarCombo"/> object.
	/// </summary>
	public enum CalendarComboEventGroups
	{
		/// <summary>
		/// Specifies all events.
		/// </summary>
		AllEvents = 0,

		/// <summary>
		/// Specifies all before events.
		/// </summary>
		BeforeEvents = 1,

		/// <summary>
		/// Specifies all after events.
		/// </summary>
		AfterEvents = 2
	}
	#endregion	//CalendarComboEventGroups

	#region CalendarInfoCategories
	/// <summary>
	/// Identifies the categories of information held by the calendar info object.
	/// This enum has the Flags attribute set so it can be combined
	/// using bitwise OR.
	/// </summary>
	[Flags]
	public enum CalendarInfoCategories
	{
		/// <summary>
		/// General settings.
		/// </summary>
		General = 1,

		/// <summary>
		/// The appearances collection.
		/// </summary>
		AppearancesCollection = 2,

		/// <summary>
		/// Appointments.
		/// </summary>
		Appointments = 4,

		/// <summary>
		/// Holidays.
		/// </summary>
		Holidays = 8,

		/// <summary>
		/// Notes.
		/// </summary>
		Notes = 16,

		/// <summary>
		/// Days of the week.
		/// </summary>
		DaysOfWeek = 32,

		/// <summary>
		/// Days of the month.
		/// </summary>
		DaysOfMonth = 64,

		/// <summary>
		/// Days of the year.
		/// </summary>
		DaysOfYear = 128,

		/// <summary>
		/// Months of the year.
		/// </summary>
		MonthsOfYear = 256,

		/// <summary>
		/// Weeks of the year.
		/// </summary>
		WeeksOfYear = 512,

		/// <summary>
		/// All date collections.
		/// </summary>
		DateCollections = DaysOfWeek | DaysOfMonth | DaysOfYear | MonthsOfYear | WeeksOfYear,

		/// <summary>
		/// Years.
		/// </summary>
		Years = 1024,

		/// <summary>
		/// All categories.
		/// </summary>
		All = -1
	}
	#endregion

	#region CalendarLookCategories
	/// <summary>
	/// Identifies the categories of information held by the calendar look object.
	/// This enum has the Flags attribute set so it can be combined
	/// using bitwise OR.
	/// </summary>
	[Flags]
	public enum CalendarLookCategories
	{
		/// <summary>
		/// General settings.
		/// </summary>
		General = 1,

		/// <summary>
		/// The appearances collection.
		/// </summary>
		AppearancesCollection = 2,

		/// <summary>
		/// Looks of the days of the week.
		/// </summary>
		DaysOfWeekLook = 4,

		/// <summary>
		/// Looks of the days of the month.
		/// </summary>
		DaysOfMonthLook = 8,

		/// <summary>
		/// Looks of the days of the year.
		/// </summary>
		DaysOfYearLook = 16,

		/// <summary>
		/// Looks of the months of the year.
		/// </summary>
		MonthsOfYearLook = 32,

		/// <summary>
		/// Looks of the weeks of the year.
		/// </summary>
		WeeksOfYearLook = 64,

		/// <summary>
		/// All date collections.
		/// </summary>
		DateCollections = DaysOfWeekLook | DaysOfMonthLook | DaysOfYearLook | MonthsOfYearLook | WeeksOfYearLook,

		/// <summary>
		/// Years.
		/// </summary>
		Years = 128,

		/// <summary>
		/// All categories.
		/// </summary>
		All = -1
	}
	#endregion

	#region LookObjects
	/// <summary>
	/// Identifies a kind of look object.
	/// </summary>
	public enum LookObjects
	{
		/// <summary>
		/// Year looks.
		/// </summary>
		YearLooks = 1,

		/// <summary>
		/// Month looks.
		/// </summary>
		MonthLooks = 2,

		/// <summary>
		/// Day looks.
		/// </summary>
		DayLooks = 3,

		/// <summary>
		/// Week looks.
		/// </summary>
		WeekLooks = 4
	}
	#endregion

	#region ActivityDisplayStyleEnum
	/// <summary>
	/// Indicates the what kind of activities can be displayed. 
	/// This enum has the Flags attribute set so it can be combined
	/// using bitwise OR.
	/// </summary>
	[Flags]
	public enum ActivityDisplayStyleEnum
	{
		/// <summary>
		/// No activities can be displayed.
		/// </summary>
		None = 0,

		/// <summary>
		/// Displays Appointments on the day view control
		/// </summary>
		Appointments = 1,

		/// <summary>
		/// Displays Notes on the day view control
		/// </summary>
		Notes = 2,

		/// <summary>
		/// Displays Holidays on the day view control
		/// </summary>
		Holidays = 4,

		/// <summary>
		/// Displays all three activity types on the day view control
		/// </summary>
		All = Appointments | Notes | Holidays
	}
	#endregion

	#region ActivityTypeEnum
	/// <summary>
	/// Indicates the type of activities that are supported.
	/// </summary>
	public enum ActivityTypeEnum
	{
		/// <summary>
		/// An appointment.
		/// </summary>
		Appointment,

		/// <summary>
		/// A holiday.
		/// </summary>
		Holiday,

		/// <summary>
		/// A note.
		/// </summary>
		Note
	};
	#endregion

	#region AppointmentActionType
	/// <summary>
	/// Specifies the type of an action that is to be performed.
	/// </summary>
	public enum AppointmentActionType
	{
		/// <summary>
		/// Indicates that a program is to be executed.
		/// </summary>
		ExecuteProgram = 0,

		/// <summary>
		/// Indicates that a url is to be launched.
		/// </summary>
		LinkToURL
	}
	#endregion

	#region DateButtonType
	/// <summary>
	/// Specifies what date the button should adjust the active day to
	/// </summary>
	public enum DateButtonType
	{
		/// <summary>
		/// Indicates the button represents today
		/// </summary>
		Today,

		/// <summary>
		/// Indicates the button represents the current active day
		/// </summary>
		ActiveDay,

		/// <summary>
		/// Indicates the button represents the minimum date
		/// </summary>
		MinDate,

		/// <summary>
		/// Indicates the button represents the maximum date
		/// </summary>
		MaxDate,

		/// <summary>
		/// Indicates the button represents the null date
		/// </summary>
		NullDate,

		/// <summary>
		/// Indicates the button represents a custom date
		/// </summary>
		Custom
	}
	#endregion

	#region DateButtonAction
	/// <summary>
	/// Specifies the action the button should perform
	/// </summary>
	public enum DateButtonAction
	{
		/// <summary>
		/// Specifies that the button will select the day without
		/// changing the active day
		/// </summary>
		SelectDay,

		/// <summary>
		/// Specifies that the button will change the active day
		/// </summary>
		ActivateDay,

		/// <summary>
		/// Specifies that the button will add the associated day
		/// to the selection
		/// </summary>
        AddToSelection
	}
	#endregion

	#region DateValidationError
	/// <summary>
	/// Specifies what validation error occured during the validation process.
	/// </summary>
	public enum DateValidationError
	{
		/// <summary>	
		/// Unable to parse Value
		/// </summary>
		UnableToParseValue,
		
		/// <summary>	
		/// Value is before minimum date
		/// </summary>
		BeforeMinDate,
		
		/// <summary>	
		/// Value is after maximum date
		/// </summary>
		AfterMaxDate,
		
		/// <summary>	
		/// Null value not allowed
		/// </summary>
		NullValueNotAllowed
	}
	#endregion

	#region DateSelectionType
	/// <summary>
	/// Specifies which selected day to get
	/// </summary>
	public enum DateSelectionType
	{
		/// <summary>
		/// Indicates the earliest selected day should be returned
		/// </summary>
		EarliestSelectedDay,

		/// <summary>
		/// Indicates the latest selected day should be returned
		/// </summary>
		LatestSelectedDay
	}
	#endregion

	#region DayDisplayStyle
	/// <summary>
	/// Specifies how the day is displayed
	/// </summary>
	public enum DayDisplayStyle
	{
		/// <summary>
		/// Indicates that the day image will be displayed
		/// </summary>
		DayNumber,

		/// <summary>
		/// Indicates that the image associated with this day will be displayed
		/// </summary>
		Image,

		/// <summary>
		/// Indicates that both the day image and image associated with this day will be displayed
		/// </summary>
		DayNumberAndImage
	}
	#endregion

	#region DayOfWeekEnum
	/// <summary>
	/// Specifies the day of the week
	/// </summary>
	public enum DayOfWeekEnum
	{
		/// <summary>
		/// Identifies Sunday
		/// </summary>
        Sunday,

		/// <summary>
		/// Identifies Monday
		/// </summary>
		Monday,

		/// <summary>
		/// Identifies Tuesday
		/// </summary>
		Tuesday,

		/// <summary>
		/// Identifies Wednesday
		/// </summary>
		Wednesday,

		/// <summary>
		/// Identifies Thursday
		/// </summary>
		Thursday,

		/// <summary>
		/// Identifies Friday
		/// </summary>
		Friday,

		/// <summary>
		/// Identifies Saturday
		/// </summary>
		Saturday
	}
	#endregion

	#region DayOfWeekCaptionStyle
	/// <summary>
	/// Specifies the how the Day of week captions are displayed
	/// </summary>
	public enum DayOfWeekCaptionStyle
	{
		/// <summary>
		/// Indicates to display the first letter only
		/// </summary>
		FirstLetter,

		/// <summary>
		/// Indicates to display the first two letters
		/// </summary>
		FirstTwoLetters,

		/// <summary>
		/// Indicates to display the short description for the day of week.
		/// EX: 'Sun'
		/// </summary>
		ShortDescription,

		/// <summary>
		/// Indicates to display the full description for the day of week.
		/// EX: 'Sunday'
		/// </summary>
		LongDescription
	}

	#endregion

	#region DayOfWeekDisplayStyle
	/// <summary>
	/// Indicates how to display day of week headers
	/// </summary>
	public enum DayOfWeekDisplayStyle
	{
		/// <summary>
		/// Display caption on every month
		/// </summary>
		AllMonths,

		/// <summary>
		/// Display caption on the first row of each month
		/// </summary>
		FirstRow,

		/// <summary>
		/// Do not display captions
		/// </summary>
		None
	}
	#endregion

	#region DayDisplayStyleEnum
	/// <summary>
	/// Specifies the how the day of the week headers are displayed
	/// </summary>
	public enum DayDisplayStyleEnum
	{
		/// <summary>
		/// Indicates to display the day of week headers automatically
		/// EX:
		/// Full		= 'D'
		/// Medium		= "Tu"
		/// Short		= "Mon"
		/// </summary>
		Auto,

		/// <summary>
		/// Indicates to use the DayDisplayStyle.Full
		/// EX: 'D'
		/// </summary>
		Full,

		/// <summary>
		/// Indicates to display the day of week headers as DayDisplayStyle.Medium 
		/// EX: 'Tu'
		/// </summary>
		Medium,

		/// <summary>
		/// Indicates to use the DayDisplayStyle.Short
		/// EX: 'Mon'
		/// </summary>
		Short
	}
	#endregion

	#region DisplayIntervalUnits
	/// <summary>
	/// Identifies a type of time base for a display interval.
	/// </summary>
	public enum DisplayIntervalUnits
	{
		/// <summary>
		/// Minutes
		/// </summary>
		Minutes,

		/// <summary>
		/// Hours
		/// </summary>
		Hours,

		/// <summary>
		/// Days
		/// </summary>
		Days,

		/// <summary>
		/// Months
		/// </summary>
		Months
	}
	#endregion DisplayIntervalUnits

	#region MonthHeaderCaptionStyle
	/// <summary>
	/// Specifies how the month heater captions are displayed
	/// </summary>
	public enum MonthHeaderCaptionStyle
	{
		/// <summary>
		/// Display the short name of the month.  EX: Jan
		/// </summary>
		ShortDescription,

		/// <summary>
		/// Display the long month description.  EX: January
		/// </summary>
		LongDescription
	}
	#endregion

	#region MonthOrientation
	/// <summary>
	/// Indicates how the months should be displayed
	/// </summary>
	public enum MonthOrientation
	{
		/// <summary>
		/// Indicates to display the months starting from the first month of the calendar
		/// and arranging it as:
		/// 
		/// Jan Feb March
		/// Apr May  June
		/// July Aug Sep
		/// Oct Nov Dec
		/// 
		/// If a months is shown that spans multiple years it will appear as:
		/// End of 2001 start of 2002 appear as such:
		/// 
		/// Dec Jan 2002
		/// </summary>
		AcrossThenDown,

		/// <summary>
		/// Indicates to display the months starting from the first month of the calendar
		/// and arranging it as:
		/// 
		/// Jan, Apr, July, Oct
		/// Feb, May, Aug, Nov
		/// Mar, Jun, Sep, Dec
		/// 
		/// If a months is shown that spans multiple years it will appear as:
		/// End of 2001 start of 2002 appear as such:
		/// 
		/// Dec Jan 2002
		/// </summary>
		DownThenAcross
	}
	#endregion

	#region FirstDayOfWeek
	/// <summary>
	/// This enumeration is taken from System.DayOfWeek, but we need one more value to specify a Default value
	/// because System.DayOfWeek can only go from 0 to 6 and 0 represents a valid value
	/// </summary>
	public enum FirstDayOfWeek
	{
		/// <summary>
		/// Sunday
		/// </summary>
		Sunday = System.DayOfWeek.Sunday,
		/// <summary>
		/// Monday
		/// </summary>
		Monday = System.DayOfWeek.Monday,
		/// <summary>
		/// Tueday
		/// </summary>
		Tuesday = System.DayOfWeek.Tuesday,
		/// <summary>
		/// Wednesday
		/// </summary>
		Wednesday = System.DayOfWeek.Wednesday,
		/// <summary>
		/// Thursday
		/// </summary>
		Thursday = System.DayOfWeek.Thursday,
		/// <summary>
		/// Friday
		/// </summary>
		Friday = System.DayOfWeek.Friday,
		/// <summary>
		/// Saturday
		/// </summary>
		Saturday = System.DayOfWeek.Saturday,
		/// <summary>
		/// System Value. This value will be converted to the current culture's first day of week
		/// </summary>
		Default
	}
	#endregion

	#region DaySizeAndPositionInfo
	/// <summary>
	/// Specifies how much size and position information, which is specific to the <see cref="DayUIElement"/>.
	/// </summary>
	public enum DaySizeAndPositionInfo
	{
		/// <summary>
		/// Specifies standard calculations.
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Specifies custom calculations for the top half of the row.
		/// </summary>
		TopHalfOfRow = 1,

		/// <summary>
		/// Specifies custom calculations for the bottom half of the row.
		/// </summary>
		BottomHalfOfRow = 2
	}
	#endregion //DaySizeAndPositionInfo

	#region ClosestDayToReturn

	/// <summary>
	/// Specifies whether the closest day should be before, after or both
	/// </summary>
	[Flags]
	public enum ClosestDayToReturn
	{
		/// <summary>
		/// Indicates to search only the days before the specified day
		/// </summary>
		Before = 0x0001,

		/// <summary>
		/// Indicates to search only the days after the specified day
		/// </summary>
		After = 0x0002,

		/// <summary>
		/// Indicates to search the days before and after the specified day
		/// </summary>
		BeforeOrAfter = Before | After,

			

		/// <summary>
		/// Indicates the current day should be returned
		/// </summary>
		CurrentDay = 0x0004,

		/// <summary>
		/// Indicates the the next day on/or before the current day should be returned
		/// </summary>
		OnOrBefore = Before | CurrentDay,

		/// <summary>
		/// Indicates the next day on/or after the current day should be returned
		/// </summary>
		OnOrAfter = After | CurrentDay,

		/// <summary>
		/// Indicates the next day BeforeOnOrAfter should be returned
		/// </summary>
		BeforeOnOrAfter = Before | After | CurrentDay
	}

	#endregion
}
