// Stand-in for the CRM web program's calendar settings of a session: its time zone manager and date formats.
namespace Act.Web.Framework
{
    public class CalendarInfo
    {
        public TimeZoneManager TZManager { get; } = new TimeZoneManager();
        public ActivityFormatUtils ActivityFormatUtils { get; } = new ActivityFormatUtils();

        /// <summary>The user's date and time formats (those of the date culture).</summary>
        public CalendarPreferenceUtils CalendarPreferenceUtils => new CalendarPreferenceUtils(ActivityFormatUtils.DateCulture);
    }
}
