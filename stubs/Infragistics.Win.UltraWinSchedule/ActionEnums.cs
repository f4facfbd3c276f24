// Stand-in for the UltraWinSchedule key actions: the actions the calendar combo, the multi-month view and the day view map keys to.
namespace Infragistics.Win.UltraWinSchedule
{
    public enum CalendarComboAction
    {
        PreviousDay, NextDay, PreviousDayKeepSelection, NextDayKeepSelection,
        SameDayInPreviousWeek, SameDayInNextWeek, SameDayInPreviousWeekKeepSelection, SameDayInNextWeekKeepSelection,
        SameDayInPreviousMonth, SameDayInNextMonth, SameDayInPreviousMonthKeepSelection, SameDayInNextMonthKeepSelection,
        FirstVisibleDayOfWeek, LastVisibleDayOfWeek, FirstVisibleDayOfWeekKeepSelection, LastVisibleDayOfWeekKeepSelection,
        FirstVisibleDay, LastVisibleDay, FirstVisibleDayKeepSelection, LastVisibleDayKeepSelection,
        FirstDayOfMonth, LastDayOfMonth, FirstDayOfMonthKeepSelection, LastDayOfMonthKeepSelection,
        ScrollPrevious, ScrollNext, ToggleDaySelection, PreviousControl, NextControl, CloseMonthPopup,
        ToggleDropDown, DropDown, CloseUp, CancelCloseUp, UpdateValue, SpinUp, SpinDown
    }

    public enum MonthViewMultiAction
    {
        PreviousDay, NextDay, PreviousDayKeepSelection, NextDayKeepSelection,
        SameDayInPreviousWeek, SameDayInNextWeek, SameDayInPreviousWeekKeepSelection, SameDayInNextWeekKeepSelection,
        SameDayInPreviousMonth, SameDayInNextMonth, SameDayInPreviousMonthKeepSelection, SameDayInNextMonthKeepSelection,
        FirstVisibleDayOfWeek, LastVisibleDayOfWeek, FirstVisibleDayOfWeekKeepSelection, LastVisibleDayOfWeekKeepSelection,
        FirstVisibleDay, LastVisibleDay, FirstVisibleDayKeepSelection, LastVisibleDayKeepSelection,
        FirstDayOfMonth, LastDayOfMonth, FirstDayOfMonthKeepSelection, LastDayOfMonthKeepSelection,
        ScrollPrevious, ScrollNext, ToggleDaySelection, PreviousControl, NextControl, CloseMonthPopup
    }

    public enum UltraDayViewAction
    {
        PreviousTimeSlot, NextTimeSlot, SameTimeSlotPreviousDay, SameTimeSlotNextDay,
        PreviousVisibleDay, NextVisibleDay, PageUp, PageDown, FirstWorkingHourTimeSlot, LastWorkingHourTimeSlot,
        SelectNextAppointment, EnterEditMode, EndCurrentEditSaveChanges, EndCurrentEditDiscardChanges,
        DeleteSelectedAppointments
    }
}
