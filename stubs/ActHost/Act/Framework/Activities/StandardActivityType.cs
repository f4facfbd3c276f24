// Stand-in for the CRM SDK's built-in activity types (found among the database's activity types by name).
namespace Act.Framework.Activities
{
    public enum StandardActivityType
    {
        Call, Meeting, ToDo, Event, Personal, Vacation
    }
}
