// Stand-in for the CRM web program's calendar settings of a session: its time zone manager and date formats.
namespace Act.Web.Framework
{
    public class CalendarInfo
    {
        public TimeZoneManager TZManager { get; } = new TimeZoneManager();
        public ActivityFormatUtils ActivityFormatUtils { get; } = new ActivityFormatUtils();
    }
}
