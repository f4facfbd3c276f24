using System;

namespace IxviVex
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The time (taken as this machine's local time) in the given time zone; with no time zone, the time as it is.
        /// </summary>
        public static DateTime ChangeTimezone(this DateTime time, TimeZoneInfo timeZone)
        {
            if (timeZone == null) return time;
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Local), timeZone);
        }
    }
}
