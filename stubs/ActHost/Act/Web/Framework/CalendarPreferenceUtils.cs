// Stand-in for the CRM web program's calendar preferences of a session: the short date and time formats the user sees.
using System.Globalization;

namespace Act.Web.Framework
{
    public class CalendarPreferenceUtils
    {
        private readonly CultureInfo culture;

        internal CalendarPreferenceUtils(CultureInfo culture)
        {
            this.culture = culture ?? CultureInfo.CurrentCulture;
        }

        public string LocalizedShortDateFormat => culture.DateTimeFormat.ShortDatePattern;
        public string LocalizedShortTimeFormat => culture.DateTimeFormat.ShortTimePattern;
    }
}
