// Stand-in for the day-of-week header area's weekend rule: the weekend display style that leaves the weekend days out.
namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    internal static class DayOfWeekUIElementsArea
    {
        /// <summary>
        /// No weekend display style of this version leaves the weekend out (hidden days are set per day of the week,
        /// and the control then reports Full), so no control reports this value.
        /// </summary>
        internal const WeekendDisplayStyleEnum WeekendDisplayStyleAbsentDays = (WeekendDisplayStyleEnum)(-1);
    }
}
