// Stand-in for the UltraWinSchedule value enums: months, snooze units, time slot lengths, spin units and display styles.
namespace Infragistics.Win.UltraWinSchedule
{
    public enum YearMonthEnum
    {
        January = 1, February, March, April, May, June, July, August, September, October, November, December
    }

    public enum SnoozeIntervalUnits { Minutes, Hours, Days, Months, MinutesBefore, HoursBefore, DaysBefore, MonthsBefore }

    /// <summary>The length of a time slot, in minutes.</summary>
    public enum TimeSlotInterval
    {
        FiveMinutes = 5, SixMinutes = 6, TenMinutes = 10, FifteenMinutes = 15, ThirtyMinutes = 30, SixtyMinutes = 60
    }

    public enum SpinIncrementUnit { Days, Weeks, Months, Years }

    public enum WeekendDisplayStyleEnum { Full, Compressed }

    public enum YearDisplayStyleEnum { Default, Auto, FirstDayOfYear, LastDayOfYear, FirstDayOfMonth, System, None }

    public enum TimeDisplayStyleEnum { None, Clock, Time12Hour, Time24Hour, UseSystemSetting }

    public enum ResizeMode { SizeToCalendar, BaseOnControlSize }

    public enum SelectableTimeSlotType { TimeSlotSelection, AppointmentResizing }

    public enum UltraMonthViewSingleEventIds { DayOfWeekHeaderClicked }

    public enum UltraMonthViewSingleEventGroups { AllEvents, BeforeEvents, AfterEvents }
}
