// Stand-in for the CRM web program's calendar settings of a session: its time zone manager.
namespace Act.Web.Framework
{
    public class CalendarInfo
    {
        public TimeZoneManager TZManager { get; } = new TimeZoneManager();
    }
}
