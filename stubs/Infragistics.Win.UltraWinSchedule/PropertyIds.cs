// Stand-in for the UltraWinSchedule property ids: the ids its objects pass with a property change.
namespace Infragistics.Win.UltraWinSchedule
{
    public enum PropertyIds
    {
        Action, ActiveDay, ActiveDayAppearance, AllDayEvent, AllDayEventAppearance, AllDayEventAreaAppearance,
        AllowFocus, AllowNull, AlternateMonthAppearance, AlternateMonthDayAppearance,
        AlternateMonthDayHeaderAppearance, AlternateMonthHeaderAppearance, Appearance, Appearances, Appointment,
        AppointmentAppearance, Appointments, AutoAppointmentDialog, AutoCloseUp, AutoSelect, AutoSelectionUpdate,
        AutoSize, BarColor, BorderStyle, BorderStyleDropDown, CalendarAlign, CalendarInfo, CalendarInfoStreamer,
        CalendarLookStreamer, Command, Date, DateButton, DateButtonAction, DateButtonAppearance,
        DateButtonAreaAppearance, DateButtonAreaVisible, DateButtonCaption, DateButtonType, DateRange,
        DateSelectionType, DateTimeFormatInfo, Day, DayAppearance, DayHeaderAppearance, DayLook, DayOfMonth,
        DayOfWeek, DayOfWeekHeaderAppearance, DayOfWeekLook, DayWithActivityAppearance, DaysOfMonth, DaysOfMonthLook,
        DaysOfWeek, DaysOfWeekLook, DaysOfYear, DaysOfYearLook, DefaultReminderImage, Description, DialogText,
        DisplayInterval, DisplayIntervalUnits, DropDownAlignRight, DropDownAppearance, DroppedDown, EditAppearance,
        Enabled, EndDateTime, FirstDayOfWeek, FirstVisibleTimeSlot, Format, HeaderAppearance,
        HideTimeSlotDescriptorArea, Holiday, HolidayAppearance, Holidays, IdleTimeBarColor, IsWorkDay, Location,
        Locked, LongDescription, MaxDate, MaxSelectedDays, MinDate, MinimumVisibleTimeSlots, Month, MonthAppearance,
        MonthDayAppearance, MonthHeaderAppearance, MonthLook, MonthOfYear, MonthPopupAppearance, MonthsOfYear,
        MonthsOfYearLook, Name, NonAutoSizeHeight, NonWorkingHourAppearance, NonWorkingHourTimeSlotAppearance, Note,
        NoteAppearance, Notes, NullDateLabel, NumberOfDays, Parameters, ReadOnly, Reminder, ResizeMode, ScrollBarLook,
        ScrollButtonAppearance, ScrollbarVisible, SelectTypeActivity, SelectTypeDay, SelectedAppearance,
        SelectedAppointmentAppearance, SelectedAppointments, SelectedDayAppearance, SelectedDays,
        SelectedHolidayAppearance, SelectedHolidays, SelectedNoteAppearance, SelectedNotes,
        SelectedTimeSlotAppearance, SelectedVisibleDayAppearance, ShortDescription, SnoozeInterval,
        SnoozeIntervalUnits, SnoozeTime, Snoozed, SpinButtonIncrement, SpinButtonIncrementValue, SpinButtonsVisible,
        StartDate, StartDateTime, Subject, Tag, Text, TextPadding, TimeSlotDescriptorAppearance, TimeSlotInterval,
        TimeSlots, TodayAppearance, ToolTip, TrailingDayAppearance, Type, UseEditContextMenu, Value, Visible,
        VisibleDays, Week, WeekAppearance, WeekHeaderAppearance, WeekLook, WeekOfYear, WeekRule, WeeksOfYear,
        WeeksOfYearLook, WorkDayEndTime, WorkDayStartTime, WorkingHourAppearance, WorkingHourTimeSlotAppearance,
        YearLook, YearsList,
    }
}
