// Stand-in for the CRM SDK's access a delegate has to a user's calendar.
namespace Act.Framework.CalendarDelegates
{
    public enum CalendarAccessLevel
    {
        NONE, READ, MODIFY
    }
}
