using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Handles the AfterActiveDayChanged event.</summary>
	public delegate void AfterActiveDayChangedEventHandler(object sender, AfterActiveDayChangedEventArgs e);

	/// <summary>Handles the AfterActivitiesDeleted event.</summary>
	public delegate void AfterActivitiesDeletedEventHandler(object sender, EventArgs e);

	/// <summary>Handles the AfterAppointmentEdit event.</summary>
	public delegate void AfterAppointmentEditEventHandler(object sender, AfterAppointmentEditEventArgs e);

	/// <summary>Handles the AfterAppointmentEdited event.</summary>
	public delegate void AfterAppointmentEditedEventHandler(object sender, AppointmentEventArgs e);

	/// <summary>Handles the AfterAppointmentResized event.</summary>
	public delegate void AfterAppointmentResizedEventHandler(object sender, AppointmentEventArgs e);

	/// <summary>Handles the AfterAppointmentsDeleted event.</summary>
	public delegate void AfterAppointmentsDeletedEventHandler(object sender, EventArgs e);

	/// <summary>Handles the AfterAppointmentsMoved event.</summary>
	public delegate void AfterAppointmentsMovedEventHandler(object sender, AfterAppointmentsMovedEventArgs e);

	/// <summary>Handles the AfterScroll event of the day view.</summary>
	public delegate void AfterDayViewScrollEventHandler(object sender, AfterDayViewScrollEventArgs e);

	/// <summary>Handles the AfterDisplayMonthPopup event.</summary>
	public delegate void AfterDisplayMonthPopupEventHandler(object sender, AfterDisplayMonthPopupEventArgs e);

	/// <summary>Handles the AfterNoteEdit event.</summary>
	public delegate void AfterNoteEditEventHandler(object sender, AfterNoteEditEventArgs e);

	/// <summary>Handles the AfterScroll event.</summary>
	public delegate void AfterScrollEventHandler(object sender, AfterScrollEventArgs e);

	/// <summary>Handles the AfterSpin event.</summary>
	public delegate void AfterSpinEventHandler(object sender, AfterSpinEventArgs e);

	/// <summary>Handles the AfterTimeSlotSelectionChanged event.</summary>
	public delegate void AfterTimeSlotSelectionChangedEventHandler(object sender, EventArgs e);

	/// <summary>Handles events that pass an appointment.</summary>
	public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);

	/// <summary>Handles the BeforeActiveDayChanged event.</summary>
	public delegate void BeforeActiveDayChangedEventHandler(object sender, BeforeActiveDayChangedEventArgs e);

	/// <summary>Handles the BeforeActivitiesDeleted event.</summary>
	public delegate void BeforeActivitiesDeletedEventHandler(object sender, BeforeActivitiesDeletedEventArgs e);

	/// <summary>Handles the BeforeAppointmentEdit event.</summary>
	public delegate void BeforeAppointmentEditEventHandler(object sender, BeforeAppointmentEditEventArgs e);

	/// <summary>Handles the BeforeAppointmentEdited event.</summary>
	public delegate void BeforeAppointmentEditedEventHandler(object sender, CancelableAppointmentEventArgs e);

	/// <summary>Handles the BeforeAppointmentResized event.</summary>
	public delegate void BeforeAppointmentResizedEventHandler(object sender, BeforeAppointmentResizedEventArgs e);

	/// <summary>Handles the BeforeAppointmentToolTipDisplayed event.</summary>
	public delegate void BeforeAppointmentToolTipDisplayedEventHandler(object sender, BeforeAppointmentToolTipDisplayedEventArgs e);

	/// <summary>Handles the BeforeAppointmentsDeleted event.</summary>
	public delegate void BeforeAppointmentsDeletedEventHandler(object sender, BeforeAppointmentsDeletedEventArgs e);

	/// <summary>Handles the BeforeAppointmentsMoved event.</summary>
	public delegate void BeforeAppointmentsMovedEventHandler(object sender, CancelableAppointmentsEventArgs e);

	/// <summary>Handles the BeforeScroll event of the day view.</summary>
	public delegate void BeforeDayViewScrollEventHandler(object sender, BeforeDayViewScrollEventArgs e);

	/// <summary>Handles the BeforeDisplayContextMenu event.</summary>
	public delegate void BeforeDisplayContextMenuEventHandler(object sender, CancelableUIElementEventArgs e);

	/// <summary>Handles the BeforeDisplayDayToolTip event.</summary>
	public delegate void BeforeDisplayDayToolTipEventHandler(object sender, DayToolTipEventArgs e);

	/// <summary>Handles the BeforeDisplayMonthPopup event.</summary>
	public delegate void BeforeDisplayMonthPopupEventHandler(object sender, BeforeDisplayMonthPopupEventArgs e);

	/// <summary>Handles the BeforeMonthScroll event.</summary>
	public delegate void BeforeMonthScrollEventHandler(object sender, BeforeMonthScrollEventArgs e);

	/// <summary>Handles the BeforeNoteEdit event.</summary>
	public delegate void BeforeNoteEditEventHandler(object sender, BeforeNoteEditEventArgs e);

	/// <summary>Handles the BeforeScroll event.</summary>
	public delegate void BeforeScrollEventHandler(object sender, BeforeScrollEventArgs e);

	/// <summary>Handles the BeforeSelectedAppointmentsChange event.</summary>
	public delegate void BeforeSelectedAppointmentsChangeEventHandler(object sender, BeforeSelectedAppointmentsEventArgs e);

	/// <summary>Handles the BeforeSelectedDateRangeChange event.</summary>
	public delegate void BeforeSelectedDateRangeChangeEventHandler(object sender, BeforeSelectedDateRangeChangeEventArgs e);

	/// <summary>Handles the BeforeSelectedHolidaysChange event.</summary>
	public delegate void BeforeSelectedHolidaysChangeEventHandler(object sender, BeforeSelectedHolidaysEventArgs e);

	/// <summary>Handles the BeforeSelectedNotesChange event.</summary>
	public delegate void BeforeSelectedNotesChangeEventHandler(object sender, BeforeSelectedNotesEventArgs e);

	/// <summary>Handles the BeforeSpin event.</summary>
	public delegate void BeforeSpinEventHandler(object sender, BeforeSpinEventArgs e);

	/// <summary>Handles the BeforeTimeSlotSelectionChanged event.</summary>
	public delegate void BeforeTimeSlotSelectionChangedEventHandler(object sender, BeforeTimeSlotSelectionChangedEventArgs e);

	/// <summary>Handles the CalendarInfoChanged event.</summary>
	public delegate void CalendarInfoChangedEventHandler(object sender, CalendarInfoChangedEventArgs e);

	/// <summary>Handles the CalendarLookChanged event.</summary>
	public delegate void CalendarLookChangedEventHandler(object sender, CalendarLookChangedEventArgs e);

	/// <summary>Handles cancelable events that pass an appointment.</summary>
	public delegate void CancelableAppointmentEventHandler(object sender, CancelableAppointmentEventArgs e);

	/// <summary>Handles cancelable events that pass a holiday.</summary>
	public delegate void CancelableHolidayEventHandler(object sender, CancelableHolidayEventArgs e);

	/// <summary>Handles cancelable events that pass a note.</summary>
	public delegate void CancelableNoteEventHandler(object sender, CancelableNoteEventArgs e);

	/// <summary>Handles cancelable events that pass a UI element.</summary>
	public delegate void CancelableUIElementEventHandler(object sender, CancelableUIElementEventArgs e);

	/// <summary>Handles the DayOfWeekHeaderClicked event.</summary>
	public delegate void DayOfWeekHeaderClickedEventHandler(object sender, DayOfWeekHeaderClickedEventArgs e);

	/// <summary>Handles events raised when the appointment dialog is displayed.</summary>
	public delegate void DisplayAppointmentDialogEventHandler(object sender, DisplayAppointmentDialogEventArgs e);

	/// <summary>Handles events that pass a holiday.</summary>
	public delegate void HolidayEventHandler(object sender, HolidayEventArgs e);

	/// <summary>Handles the InitializeDay event.</summary>
	public delegate void InitializeDayEventHandler(object sender, InitializeDayEventArgs e);

	/// <summary>Handles the InitializeMonth event.</summary>
	public delegate void InitializeMonthEventHandler(object sender, InitializeMonthEventArgs e);

	/// <summary>Handles the InitializeWeek event.</summary>
	public delegate void InitializeWeekEventHandler(object sender, InitializeWeekEventArgs e);

	/// <summary>Handles the InitializeYear event.</summary>
	public delegate void InitializeYearEventHandler(object sender, InitializeYearEventArgs e);

	/// <summary>Handles the MoreActivityIndicatorClicked event.</summary>
	public delegate void MoreActivityIndicatorClickedEventHandler(object sender, MoreActivityIndicatorClickedEventArgs e);

	/// <summary>Handles events that pass a note.</summary>
	public delegate void NoteEventHandler(object sender, NoteEventArgs e);
}
