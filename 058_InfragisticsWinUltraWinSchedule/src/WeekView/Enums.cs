#region Using directives

using System;
using Infragistics.Shared;

#endregion
    
namespace Infragistics.Win.UltraWinSchedule.WeekView
{
	#region UltraWeekViewAction enum

	/// <summary>
	/// Enum representing action codes that can be invoked on the UltraWeekView.
	/// </summary>
	public enum UltraWeekViewAction
	{

		/// <summary>
		/// Not a valid action 
		/// </summary>
		None,

		/// <summary>
		/// Scroll to the previous day.
		/// </summary>
		ScrollPreviousDay,

		/// <summary>
		/// Scroll to the next day.
		/// </summary>
		ScrollNextDay,
		
		/// <summary>
		/// Scroll to the previous week.
		/// </summary>
		ScrollPreviousWeek,

		/// <summary>
		/// Scroll to the next week.
		/// </summary>
		ScrollNextWeek,

		/// <summary>
		/// Scroll to the previous month.
		/// </summary>
		ScrollPreviousMonth,

		/// <summary>
		/// Scroll to the next month.
		/// </summary>
		ScrollNextMonth,

		NextDay, PreviousDay, DayToTheRight, DayToTheLeft, FirstDayInWeek, LastDayInWeek,

		ScrollUpByLargeChange, ScrollDownByLargeChange, NextActivityByTab, PreviousActivityByTab, ToggleDaySelection,

		EnterEditMode, ExitEditModeAndSaveChanges, ExitEditModeAndCancelChanges, DisplayAppointmentDialog,

		AddNewAppointment, RemoveSelectedActivities
	}
	#endregion // UltraWeekViewAction enum
    
	#region UltraWeekViewState enum

	/// <summary>
	/// Flags having to do with the UltraWeekView state.
	/// </summary>
	[Flags()]
	public enum UltraWeekViewState
	{
		/// <summary>
		/// UltraWeekView is not in any interesting or actionable state
		/// </summary>
		None					= 0,

		/// <summary>
		/// UltraWeekView is ReadOnly
		/// </summary>
		ReadOnly				= 0x0001,

		// The control's CurrentState sets these flags under the first name; the key mappings
		// read them under the second.
		ActiveDay = 0x0002, Day = ActiveDay,

		IsEditing = 0x0004, ActivityInEditMode = IsEditing,

		PivotItemIsDay = 0x0008,

		PivotItemExists = 0x0010, PivotItemIsActivity = PivotItemExists,

		FirstVisibleDayIsActive = 0x0020, DayFirst = FirstVisibleDayIsActive,

		LastVisibleDayIsActive = 0x0040,

		TopHalfOfRow = 0x0080,

		BottomHalfOfRow = 0x0100,

		HasSelectedAppointments = 0x0200, SelectedAppointments = HasSelectedAppointments,

		NoSelectedActivities = 0x0400,

		AutoAppointment = 0x0800, AutoAppointmentDialogEnabled = AutoAppointment,

		LockedAppointmentActivity = 0x1000, ActivityIsLocked = LockedAppointmentActivity
	}

	#endregion // UltraWeekViewState
}
