// The rest of the API module that the first commit does not hold: reading RingCentral call-log and message records
// (legs, times, results, recordings), the texts the call histories are written with, the AI call context, the
// recording files, and the small window helpers the calls use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json.Linq;

namespace Seldalin.CallManager
{
    internal static partial class API
    {
        private const int MaxAiCallContexts = 50;

        /// <summary>RingCentral's time stamps (ISO 8601, UTC) as UTC; null when blank or unreadable.</summary>
        private static DateTime? RingCentralTime(string value)
        {
            DateTime time;
            if (string.IsNullOrWhiteSpace(value)
                || !DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out time))
                return null;
            return time;
        }

        /// <summary>When a message was created (its creationTime), or DateTime.MinValue.</summary>
        private static DateTime SmsCreationTime(JObject record) => RingCentralTime((string)record["creationTime"]) ?? DateTime.MinValue;

        private static string Result(JObject record) => (string)record?["result"] ?? "";

        private static bool IsOneOf(string value, string[] values) => values.Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));

        private static IEnumerable<JObject> Legs(JObject record) => (record?["legs"] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();

        /// <summary>The leg on which the call was answered, or null.</summary>
        private static JObject AcceptedLeg(JObject record) =>
            Legs(record).FirstOrDefault(l => string.Equals(Result(l), "Accepted", StringComparison.OrdinalIgnoreCase) || string.Equals(Result(l), "Call connected", StringComparison.OrdinalIgnoreCase));

        /// <summary>The leg that lasted longest, or null when the record has no legs.</summary>
        private static JObject LongestLeg(JObject record) => Legs(record).OrderByDescending(l => (int?)l["duration"] ?? 0).FirstOrDefault();

        /// <summary>An inbound call nobody talked on: its result is one of the no-conversation results.</summary>
        private static bool RecordSaysWeMissedIt(JObject record) => AcceptedLeg(record) == null && IsOneOf(Result(record), NoConversationResults);

        private static bool OutboundWasAnswered(JObject record) =>
            AcceptedLeg(record) != null || string.Equals(Result(record), "Accepted", StringComparison.OrdinalIgnoreCase) || string.Equals(Result(record), "Call connected", StringComparison.OrdinalIgnoreCase);

        /// <summary>A record the call log has finished writing: it has a direction and a result that is not still routing.</summary>
        private static bool RecordLooksComplete(JObject record) =>
            !string.IsNullOrEmpty((string)record["direction"]) && Result(record) != "" && !IsOneOf(Result(record), RoutingInProgressResults);

        /// <summary>Whether the call can have a recording or AI notes: it has a recording, or somebody talked on it.</summary>
        private static bool CallCouldHaveAssets(JObject record) =>
            record != null && (record["recording"] != null || ((int?)record["duration"] ?? 0) > 0 && !IsOneOf(Result(record), NoConversationResults));

        private static string RecordingIdFromRecord(JObject record) => (string)record?["recording"]?["id"] ?? "";

        private static string RecordingUriFromRecord(JObject record) => (string)record?["recording"]?["contentUri"] ?? "";

        /// <summary>The first words of a call history's regarding line.</summary>
        private static string CallRegarding(string direction, string result)
        {
            bool outbound = string.Equals(direction, "Outbound", StringComparison.OrdinalIgnoreCase);
            if (string.Equals(result, "Voicemail", StringComparison.OrdinalIgnoreCase))
                return outbound ? "Left voicemail for" : "Voicemail from";
            if (string.Equals(result, "Missed", StringComparison.OrdinalIgnoreCase))
                return outbound ? "Call attempt to" : "Missed call from";
            return outbound ? "Call to" : "Call from";
        }

        /// <summary>Why a call was not answered, from its result.</summary>
        private static string NotAnsweredText(JObject record)
        {
            string result = Result(record);
            return result == "" || string.Equals(result, "Missed", StringComparison.OrdinalIgnoreCase) ? "Not answered" : "Not answered (" + result + ")";
        }

        /// <summary>A call's length: "45 sec", "3 min 5 sec", "1 hr 2 min".</summary>
        private static string FormatDuration(int seconds)
        {
            if (seconds < 60) return seconds + " sec";
            if (seconds < 3600) return seconds / 60 + " min " + seconds % 60 + " sec";
            return seconds / 3600 + " hr " + seconds % 3600 / 60 + " min";
        }

        /// <summary>A number as it is shown: ten North American digits as "(555) 010-0123", others as given.</summary>
        public static string FormatPhoneNumberNicely(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone)) return "";
            string digits = Module1.DigitsOf(phone);
            if (digits.Length == 11 && digits.StartsWith("1") && (phone.Trim().StartsWith("+1") || phone.Trim().StartsWith("1")))
                digits = digits.Substring(1);
            else if (digits.Length != 10 || phone.Trim().StartsWith("+"))
                return phone.Trim();
            return string.Format("({0}) {1}-{2}", digits.Substring(0, 3), digits.Substring(3, 3), digits.Substring(6));
        }

        /// <summary>Who is on the call, for the AI summary: each contact's name, title and company.</summary>
        private static string BuildAiCallContext(ContactList contacts, CompanyList companies)
        {
            var people = new List<string>();
            foreach (Contact c in contacts)
            {
                string title = Module1.titleField == null ? "" : Conversions.ToString(Module1.titleField.GetValue(c)) ?? "";
                string about = string.Join(", ", new[] { title.Trim(), (c.Company ?? "").Trim() }.Where(s => s != ""));
                people.Add(c.FullName + (about == "" ? "" : " (" + about + ")"));
            }
            string text = people.Count == 0 ? "" : "The contacts on the call: " + string.Join("; ", people) + ".";
            if (companies != null && companies.Count > 0)
                text += " Their companies: " + string.Join(", ", companies.Cast<Company>().Select(c => c.Name)) + ".";
            return text.Trim();
        }

        /// <summary>Keeps the context of a call until its notes are written; the oldest are forgotten after MaxAiCallContexts.</summary>
        private static void RememberAiCallContext(string sessionId, string context)
        {
            if (string.IsNullOrEmpty(sessionId)) return;
            lock (aiCallContexts)
            {
                if (!aiCallContexts.ContainsKey(sessionId)) aiCallContextOrder.Enqueue(sessionId);
                aiCallContexts[sessionId] = context ?? "";
                while (aiCallContextOrder.Count > MaxAiCallContexts) aiCallContexts.Remove(aiCallContextOrder.Dequeue());
            }
        }

        private static string GetAiCallContext(string sessionId)
        {
            string context;
            lock (aiCallContexts)
                return sessionId != null && aiCallContexts.TryGetValue(sessionId, out context) ? context : "";
        }

        /// <summary>Whether the plug-in's own AI (Groq) can be used: only when its key has been filled in.</summary>
        public static bool CallManagerAiAvailable() => !string.IsNullOrWhiteSpace(GroqApiKey) && GroqApiKey != "PASTE_GROQ_API_KEY_HERE";

        /// <summary>One authorised GET of a RingCentral path; the body, or "" when refused.</summary>
        private static async Task<string> MakeAuthenticatedRapiGetAsync(string path)
        {
            using (HttpResponseMessage response = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, APIURL + path, null, null, true)).ConfigureAwait(false))
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : "";
        }

        /// <summary>Between call-log polls: 3 s more each attempt, at most 15 s.</summary>
        private static int CallLogPollGap(int attempt) => Math.Min(3000 * attempt, 15000);

        /// <summary>Between RingSense polls: the given gap times the attempt, at most a minute.</summary>
        private static int InsightsPollGap(int attempt, int gap) => Math.Min(gap * attempt, 60000);

        private static string RecordingExtensionFor(string mediaType) =>
            mediaType != null && mediaType.IndexOf("wav", StringComparison.OrdinalIgnoreCase) >= 0 ? "wav" : "mp3";

        private static string RecordingMimeTypeFor(string path) =>
            string.Equals(Path.GetExtension(path), ".wav", StringComparison.OrdinalIgnoreCase) ? "audio/wav" : "audio/mpeg";

        /// <summary>A downloaded recording as an attachment of a history; null when there is no file.</summary>
        internal static Attachment BuildAttachmentFromFile(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path)) return null;
            return Module1.actapp.ActFramework.SupplementalFileManager.CreateAttachment(AttachmentMate.History, path, Path.GetFileName(path), false);
        }

        private static void ApplyAiNotesToHistory(History history, string aiText, object attachment) => UpdateHistory(history, aiText, attachment as Attachment);

        /// <summary>A backfill starts no earlier than MaxBackfillDays ago and no later than now.</summary>
        private static DateTime ClampBackfillStart(DateTime from, DateTime now)
        {
            DateTime earliest = now.AddDays(-MaxBackfillDays);
            return from < earliest ? earliest : from > now ? now : from;
        }

        /// <summary>A text placeText sent (direction 0), recorded on the contact when the settings record sent texts.</summary>
        private static void ExtendTextMessageHistory(Contact contact, string phoneNumber, string message, DateTime sentAt, int direction)
        {
            if (My.MySettingsProperty.Settings.textHistory && My.MySettingsProperty.Settings.textHistoryDirection.Contains("sent") && !Module1.IsUserContact(contact))
                Module1.createTextSentHistory(contact, message, phoneNumber);
        }

        /// <summary>Shows the connected number (phoneStatus) on the toolbar's settings button.</summary>
        private static void setPhoneStatus()
        {
            if (seldalinToolBar.settingsBtn != null) seldalinToolBar.settingsBtn.ToolTipText = phoneStatus;
        }

        /// <summary>Brings the CRM window forward (restored if minimised) once a call has been placed.</summary>
        private static void ShowAppWindow()
        {
            if (Module1.actapp == null) return;
            Module1.actapp.Invoke(new Action(() =>
            {
                if (Module1.actapp.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                    Module1.actapp.WindowState = System.Windows.Forms.FormWindowState.Normal;
                Module1.actapp.Activate();
            }));
        }
    }
}
