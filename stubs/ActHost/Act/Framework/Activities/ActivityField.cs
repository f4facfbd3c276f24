// Stand-in for the CRM SDK's well-known activity fields, each naming a column of the activity table.
namespace Act.Framework.Activities
{
    public enum ActivityField
    {
        ActivityTypeId,
        Start,
        End,
        ScheduledDateTime,
        IsCleared,
        Regarding
    }
}
