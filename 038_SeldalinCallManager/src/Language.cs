// The plug-in's texts. Each call names its key and the English text; English is the only language the plug-in
// carries, so the English text of the key is shown, with the call's values put in.
using System;
using System.Globalization;

namespace Seldalin.CallManager
{
    public static class Language
    {
        /// <summary>The two-letter code of the language the texts are shown in.</summary>
        public static string CurrentLanguage => "en";

        public static string T(string key, string text, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }

        /// <summary>The singular text for a count of one, else the plural; {0} is the count, {1}… the further values.</summary>
        public static string TCount(string key, string singular, string plural, int count, params object[] args)
        {
            object[] values = new object[1 + (args?.Length ?? 0)];
            values[0] = count;
            if (args != null) Array.Copy(args, 0, values, 1, args.Length);
            return string.Format(CultureInfo.CurrentCulture, count == 1 ? singular : plural, values);
        }

        /// <summary>The CRM history type of a sent text message in this language.</summary>
        public static string ActTypeSmsSent() => T("ActTypeSmsSent", "SMS Sent");

        public static string ActTypeSmsReceived() => T("ActTypeSmsReceived", "SMS Received");

        /// <summary>The CRM history type of a completed to-do, used where a database has no SMS history type.</summary>
        public static string ActTypeTodoDone() => T("ActTypeTodoDone", "To-do Done");

        /// <summary>The region part of the vendor web site's address for this language ("" for English).</summary>
        public static string ActWebRegion() => "";
    }
}
