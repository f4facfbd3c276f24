// Stand-in for the CRM SDK's time zone helper: converts a time between two time zones (System.TimeZoneInfo does the work).
using System;

namespace Act.Framework.TimeZone
{
    public static class TimeZoneInfo
    {
        public static DateTime Convert(System.TimeZoneInfo from, System.TimeZoneInfo to, DateTime time) =>
            System.TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), from, to);
    }
}
