// Stand-in for the CRM web program's time zone manager: the user's time zone, here the server's own.
namespace Act.Web.Framework
{
    public class TimeZoneManager
    {
        /// <summary>The time zone's display name, e.g. "(UTC+01:00) Amsterdam, Berlin …".</summary>
        public string CurrentTimeZoneFriendlyName => System.TimeZoneInfo.Local.DisplayName;
        public System.TimeZoneInfo CurrentTimeZone => System.TimeZoneInfo.Local;
        /// <summary>The web server's time zone.</summary>
        public System.TimeZoneInfo ServerTimeZone => System.TimeZoneInfo.Local;
    }
}
