// Stand-in for the CRM SDK's duration helpers: "1 hour 30 minutes" and the like to and from a TimeSpan.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Act.Framework.Activities
{
    public static class ActivityDateTimeUtilities
    {
        /// <summary>Numbers followed by a unit (minute, hour, day, week; short forms too); a bare number is minutes.</summary>
        public static TimeSpan ParseDurationString(string text)
        {
            TimeSpan total = TimeSpan.Zero;
            foreach (Match m in Regex.Matches(text ?? "", @"(\d+(?:\.\d+)?)\s*([a-zA-Z]*)"))
            {
                double n = double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
                string unit = m.Groups[2].Value.ToLowerInvariant();
                total += unit.StartsWith("w") ? TimeSpan.FromDays(7 * n) : unit.StartsWith("d") ? TimeSpan.FromDays(n)
                    : unit.StartsWith("h") ? TimeSpan.FromHours(n) : TimeSpan.FromMinutes(n);
            }
            return total;
        }

        /// <summary>"2 days 1 hour 30 minutes"; <paramref name="abbreviate"/> gives "2d 1h 30m".</summary>
        public static string DurationString(TimeSpan duration, bool abbreviate)
        {
            var parts = new List<string>();
            Add(parts, duration.Days, abbreviate ? "d" : " day");
            Add(parts, duration.Hours, abbreviate ? "h" : " hour");
            Add(parts, duration.Minutes, abbreviate ? "m" : " minute");
            return parts.Count == 0 ? (abbreviate ? "0m" : "0 minutes") : string.Join(" ", parts);
        }

        private static void Add(List<string> parts, int n, string unit)
        {
            if (n != 0) parts.Add(n + unit + (unit.Length > 1 && n != 1 ? "s" : ""));
        }
    }
}
