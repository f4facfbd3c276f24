// Stand-in for the UltraWinSchedule control states: the flags a control reports and its key mappings require or disallow.
using System;

namespace Infragistics.Win.UltraWinSchedule
{
    [Flags]
    public enum CalendarComboState
    {
        EditReadOnly = 1, DroppedDown = 2, AutoCloseUp = 4, MonthPopupDisplayed = 8, VisibleMonths = 16, ActiveDay = 32,
        ActiveDayIsFirstVisibleDayInMonth = 64, ActiveDayIsLastVisibleDayInMonth = 128
    }

    [Flags]
    public enum MonthViewMultiState { MonthPopupDisplayed = 1, VisibleMonths = 2, ActiveDay = 4 }

    [Flags]
    public enum UltraDayViewState
    {
        None = 0, Normal = 0, AppointmentInEdit = 1, SelectingTimeSlots = 2, DraggingAppointments = 4, TimeSlotSelected = 8,
        VisibleDaySelected = 16, ResizingAppointment = 32, AppointmentsSelected = 64
    }
}
