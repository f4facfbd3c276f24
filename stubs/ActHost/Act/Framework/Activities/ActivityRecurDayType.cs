// Stand-in for the CRM SDK's kinds of recurrence day, and the named days.
namespace Act.Framework.Activities
{
    public enum ActivityRecurDayType
    {
        None,
        Day,
        MonthDayIndex,
        WeekdayName
    }

    public enum ActivityRecurTypedDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
