// Stand-in for the CRM SDK's day a repeat falls on: a named weekday, the n-th day of the month, or a day number.
namespace Act.Framework.Activities
{
    public class ActivityRecurDay
    {
        public ActivityRecurDay(ActivityRecurTypedDay typedDay)
        {
            TypedDay = typedDay;
        }

        public ActivityRecurDay(int index, bool fromEnd)
        {
            Index = index;
            FromEnd = fromEnd;
        }

        public ActivityRecurDay(int day)
        {
            Index = day;
        }

        public ActivityRecurTypedDay TypedDay { get; }
        public int Index { get; }
        public bool FromEnd { get; }
    }
}
