using System;
using System.IO;

namespace ActMailmerge.Web.Controls.Classes
{
    internal static class WebHelpers
    {
        public static string AppDataFolder
        {
            get
            {
                // Built from the application's base directory on each call, and the folder is
                // neither created nor checked here.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            }
        }

        public static string TempFolder
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
            }
        }

        /// <summary>
        /// The time zone whose display name (the CRM's friendly name), standard name or id is the one given; the
        /// server's own zone when none is.
        /// </summary>
        public static TimeZoneInfo GetTimezoneByFriendlyName(string friendlyName)
        {
            // The first zone that matches is returned. Comparisons are exact and case-sensitive,
            // so a null or unmatched name yields the local zone.
            foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
            {
                if (zone.DisplayName == friendlyName || zone.StandardName == friendlyName || zone.Id == friendlyName)
                {
                    return zone;
                }
            }

            return TimeZoneInfo.Local;
        }
    }
}
