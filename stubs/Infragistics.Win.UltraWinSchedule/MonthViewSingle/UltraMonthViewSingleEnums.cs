// Stand-in for the single-month view's key actions and states (the state bits are the ones UltraMonthViewSingle.CurrentState sets).
using System;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    public enum UltraMonthViewSingleAction
    {
        PreviousDay, NextDay, SameDayOfWeekInPreviousWeek, SameDayOfWeekInNextWeek, FirstDayInWeek, LastDayInWeek,
        ScrollUpByLargeChange, ScrollDownByLargeChange, NextActivityByTab, PreviousActivityByTab, ToggleDaySelection,
        EnterEditMode, ExitEditModeAndSaveChanges, ExitEditModeAndCancelChanges, RemoveSelectedActivities,
        DisplayAppointmentDialog, AddNewAppointment
    }

    [Flags]
    public enum UltraMonthViewSingleState : long
    {
        None = 0, Day = 1, ActivityInEditMode = 8, PivotItemIsActivity = 16, PivotItemIsDay = 32, SelectedAppointments = 256,
        NoSelectedActivities = 512, AutoAppointmentDialogEnabled = 1024, DayFirstInWeek = 2048, ActivityIsLocked = 4096
    }
}
