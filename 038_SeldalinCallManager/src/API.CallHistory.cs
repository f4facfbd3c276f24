/*
 * Turns RingCentral call-log data into Act! history entries and turns AI call insights into note
 * text. GetCallLogAsync pages through the call-log endpoint for a date range.
 * LogCallFromSessionAsync fetches one call record and builds a history from it through
 * CreateHistoryFromCallLogRecordAsync. It then saves the last-sync time and, when a history was
 * made, passes it to AttachRingSenseIfAvailableAsync. AceAccessAsync reads service-info features
 * to report AI Conversation Expert access. FormatCallNotesRtf turns CallNotes text into RTF styled
 * with the saved history font settings.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Shared.Collections;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    internal static partial class API
    {
        private static async Task<List<JObject>> GetCallLogAsync(DateTime fromDate, DateTime toDate)
        {
            // The uppercase Z in the pattern is not a format specifier, so it is copied as a
            // literal and the time is not converted. Callers must pass times already in UTC for
            // the query to mean what it says.
            string dateFrom = fromDate.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            string dateTo = toDate.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            var records = new List<JObject>();
            string nextPageToken = null;
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                http.DefaultRequestHeaders.Accept.Clear();
                http.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

                // The first request carries no page token, and every later one sends the token the
                // previous page returned. The loop stops once a page has no
                // navigation.nextPageToken or a blank one, so a one-page result costs exactly one
                // request.
                do
                {
                    string url = string.Format("{0}/restapi/v1.0/account/~/extension/~/call-log", APIURL)
                        + string.Format("?dateFrom={0}&dateTo={1}&view=Detailed&perPage=250",
                            Uri.EscapeDataString(dateFrom), Uri.EscapeDataString(dateTo));
                    if (!string.IsNullOrWhiteSpace(nextPageToken))
                        url += string.Format("&pageToken={0}", Uri.EscapeDataString(nextPageToken));

                    var response = await http.GetAsync(url);
                    string content = await response.Content.ReadAsStringAsync();
                    // A failed page is reported with its status and response body, so records
                    // from earlier pages are never returned as if complete.
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException($"Call log page request failed with status {(int)response.StatusCode} {response.ReasonPhrase}: {content}");

                    // A body that is not a JSON object makes Parse throw, and the cast below
                    // throws on any array element that is not an object. Either way the whole
                    // fetch fails rather than returning a partial list.
                    JObject json = JObject.Parse(content);
                    var recordsToken = json["records"] as JArray;
                    if (recordsToken != null)
                    {
                        foreach (var token in recordsToken)
                            records.Add((JObject)token);
                    }

                    nextPageToken = (string)json["navigation"]?["nextPageToken"];
                }
                while (!string.IsNullOrWhiteSpace(nextPageToken));
            }

            return records;
        }

        private static async Task<Act.Framework.Histories.History> CreateHistoryFromCallLogRecordAsync(
            JObject record,
            string knownDirection,
            string knownPhone,
            string knownResult)
        {
            string sessionId = (string)record["telephonySessionId"];

            // The leg is chosen in this order: the accepted leg, then the longest leg, then the
            // record itself. A call with no legs is still dated and timed from its top-level
            // fields.
            JObject acceptedLeg = AcceptedLeg(record);
            JObject leg = acceptedLeg ?? LongestLeg(record);
            if (leg == null)
                leg = record;

            string startValue = (string)(leg["startTime"] ?? record["startTime"]);
            var utcStart = RingCentralTime(startValue);
            if (!utcStart.HasValue)
            {
                ErrorLog.LogError(string.Format(
                    "Could not read the start time on a call: '{0}'. " +
                    "Dating the history now instead.", startValue), null);
            }
            // A start time that cannot be read is logged, and the history is dated at the current
            // moment instead of being dropped.
            DateTime utcTime = utcStart ?? DateTime.UtcNow;

            int durationSeconds = 0;
            // A missing or non-numeric duration leaves durationSeconds at 0, so the end time
            // equals the start. For example, a start of 14:00:00Z and a duration of "95" gives an
            // end 95 seconds after the local start.
            int.TryParse((string)leg["duration"], out durationSeconds);

            var startTime = utcTime.ToLocalTime();
            var endTime = startTime.AddSeconds(durationSeconds);

            string direction = "";
            string phone = "";
            // The far-end number comes from "from" on inbound calls and "to" otherwise. A
            // caller-supplied phone only wins when no accepted leg exists.
            if (acceptedLeg != null)
            {
                direction = (string)acceptedLeg["direction"];
                phone = direction == "Inbound"
                    ? Module1.MatchableNumber((string)acceptedLeg["from"]?["phoneNumber"])
                    : Module1.MatchableNumber((string)acceptedLeg["to"]?["phoneNumber"]);
            }
            else if (!string.IsNullOrEmpty(knownPhone))
            {
                direction = knownDirection;
                phone = Module1.MatchableNumber(knownPhone);
            }
            else
            {
                direction = (string)leg["direction"];
                phone = direction == "Inbound"
                    ? Module1.MatchableNumber((string)leg["from"]?["phoneNumber"])
                    : Module1.MatchableNumber((string)leg["to"]?["phoneNumber"]);
            }

            // An inbound call the record marks as missed creates no history, but only when the
            // caller did not supply a result. A known result always bypasses this check.
            bool missedInboundCall =
                string.IsNullOrEmpty(knownResult) &&
                direction == "Inbound" &&
                RecordSaysWeMissedIt(record);

            if (missedInboundCall)
                return null;

            string contactNumber = phone;
            // An extension number is swapped for its direct number before the contact lookup. The
            // shown number (numberShown below) still uses the raw extension.
            if (Module1.LooksLikeExtension(contactNumber))
                contactNumber = Module1.MatchableNumber(await ResolveExtensionDirectNumberAsync(contactNumber));

            var contacts = Module1.WithoutUserContacts(Module1.LookupContactsByPhone(contactNumber));
            // Calls that match no contact, or only user contacts, return null, so unknown numbers
            // never create histories.
            if (contacts == null || contacts.Count == 0)
                return null;

            var companies = Module1.LookupCompaniesFromContacts(contacts);

            RememberAiCallContext(sessionId, BuildAiCallContext(contacts, companies));

            string numberShown = Module1.LooksLikeExtension(phone)
                ? "Extension " + phone
                : FormatPhoneNumberNicely(phone);

            // The subject names the single contact when exactly one matched and has a name.
            // Otherwise it uses a company name shared by the matched contacts, if
            // SharedCompanyName returns one, and otherwise the formatted number.
            string regardingLabel = numberShown;
            if (contacts != null && contacts.Count > 0)
            {
                string personName = "";
                if (contacts.Count == 1)
                    personName = (contacts[0].FullName ?? "").Trim();
                if (string.IsNullOrEmpty(personName))
                    personName = Module1.SharedCompanyName(contacts);

                if (!string.IsNullOrEmpty(personName))
                    regardingLabel = personName;
            }

            string normalizedResult = knownResult;
            // Outbound calls have no separate missed check like inbound ones. Without a known
            // result, an unanswered outbound call is relabelled "Missed" and still logged as an
            // attempt.
            if (string.IsNullOrEmpty(normalizedResult) && direction == "Outbound" && !OutboundWasAnswered(record))
                normalizedResult = "Missed";

            string subject = string.Format("{0} {1}",
                CallRegarding(direction, normalizedResult),
                regardingLabel);

            // Missed calls show the not-answered reason in place of a duration, since their length
            // is not meaningful.
            string durationOrReason = normalizedResult == "Missed"
                ? NotAnsweredText(record)
                : FormatDuration(durationSeconds);

            string notes =
                string.Format("Number: {0}{1}", numberShown, "\r\n") +
                string.Format("Duration: {0}{1}", durationOrReason, "\r\n");

            // Voicemail and Missed override the direction-based type, so an outbound voicemail
            // becomes "Call Left Message" rather than "Call Completed".
            string actType = direction == "Outbound" ? "Call Completed" : "Call Received";
            if (normalizedResult == "Voicemail")
                actType = "Call Left Message";
            else if (normalizedResult == "Missed")
                actType = "Call Attempted";

            return Module1.CreateActHistory(
                contacts,
                companies,
                startTime,
                endTime,
                actType,
                subject,
                notes,
                null);
        }

        public static async Task<bool> LogCallFromSessionAsync(
            string telephonySessionId,
            string sessionId,
            string knownDirection,
            string knownPhone,
            string knownResult)
        {
            // A blank session id or a record that cannot be fetched returns false before any
            // settings change.
            if (string.IsNullOrWhiteSpace(telephonySessionId))
                return false;

            JObject record = await FetchRingCentralCall(telephonySessionId);
            if (record == null)
                return false;

            // The recording id is read from the raw record before the history is built, so it is
            // available for the insight attachment step.
            string recordingId = RecordingIdFromRecord(record);
            Act.Framework.Histories.History history =
                await CreateHistoryFromCallLogRecordAsync(record, knownDirection, knownPhone, knownResult);

            // The sync timestamp is saved whenever a record was fetched, even when no history
            // resulted, for example for a missed inbound call or a number with no contact.
            My.MySettings.Default.LastCallLogSyncUtc = DateTime.UtcNow;
            My.MySettings.Default.Save();

            if (history != null)
            {
                // The caller's direction is preferred, and the record's top-level direction is
                // used only when none was given.
                string direction = !string.IsNullOrEmpty(knownDirection)
                    ? knownDirection
                    : record["direction"]?.ToString();
                string recordingUri = RecordingUriFromRecord(record);
                await AttachRingSenseIfAvailableAsync(record, history, sessionId, recordingId, direction, recordingUri);
            }

            // True means a history was created. It does not report whether insights were attached.
            return history != null;
        }

        public static string AceUnavailableMessage(AceAccess access)
        {
            if (access == AceAccess.NoPermission)
                return "Your RingCentral role doesn't have AI Conversation Expert (ACE) access.";
            else return "Your RingCentral plan doesn't include AI Conversation Expert (ACE).";
        }

        public static async Task<AceAccess> AceAccessAsync()
        {
            try
            {
                // A blank response or a missing serviceFeatures array gives Unknown rather than a
                // denial. Any exception, including a parse failure, is logged and also gives
                // Unknown.
                string json = await MakeAuthenticatedRapiGetAsync("/restapi/v1.0/account/~/service-info")
                    .ConfigureAwait(false);
                if (string.IsNullOrWhiteSpace(json))
                    return AceAccess.Unknown;

                JObject root = JObject.Parse(json);
                var records = root["serviceFeatures"] as JArray;
                if (records == null)
                    return AceAccess.Unknown;

                // Only an explicit false means no plan. A missing or null AceAccess feature falls
                // through to the permission check.
                bool? planOK = FeatureAvailable(records, "AceAccess");
                if (planOK == false)
                    return AceAccess.NoPlan;

                // The second feature id is consulted only when the first is absent or has a null
                // "available" value. If both are absent, access is treated as Allowed.
                bool? hasPermission = FeatureAvailable(records, "AceCanManageSettings")
                                   ?? FeatureAvailable(records, "AceManageSettingsAccess");
                if (hasPermission == false)
                    return AceAccess.NoPermission;

                return AceAccess.Allowed;
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("Could not check RingCentral ACE access.", ex);
                return AceAccess.Unknown;
            }
        }

        /// <summary>
        /// Returns the "available" flag of the first feature whose id matches without regard to
        /// case, or null when there is no match or the flag is missing or JSON null. A non-object
        /// entry or a non-boolean flag throws, and AceAccessAsync catches that.
        /// </summary>
        private static bool? FeatureAvailable(JArray records, string featureId)
        {
            foreach (JObject feature in records)
            {
                if (string.Equals((string)feature["id"], featureId, StringComparison.OrdinalIgnoreCase))
                {
                    var available = feature["available"];
                    return (available == null || available.Type == JTokenType.Null)
                        ? (bool?)null
                        : available.ToObject<bool>();
                }
            }

            return null;
        }

        /// <summary>
        /// Insights count as present only when the first record's insights.CallNotes has a first
        /// entry whose value is not blank. Summary and bullet insights alone do not count.
        /// </summary>
        private static bool HasInsights(JObject json)
        {
            var records = json["records"];
            if (records == null || !records.Any()) return false;
            var insights = records[0]["insights"];
            if (insights == null) return false;
            var notes = insights["CallNotes"];
            if (notes == null || !notes.Any()) return false;
            var value = notes[0]["value"];
            if (value == null) return false;
            return !string.IsNullOrWhiteSpace(value.ToString());
        }

        /// <summary>
        /// Only the first record is read. Summary and BulletedSummary values are trimmed, blank
        /// entries are skipped, and each non-empty group gets its own heading.
        /// </summary>
        private static string ExtractRingSenseText(JObject ringsenseJson)
        {
            if (ringsenseJson == null) return "";
            var sb = new StringBuilder();
            var records = ringsenseJson["records"] as JArray;
            if (records == null || records.Count == 0) return "";
            var insights = ((JObject)records[0])["insights"] as JObject;
            if (insights == null) return "";

            var summary = insights["Summary"] as JArray;
            if (summary != null)
            {
                var lines = new List<string>();
                foreach (JObject item in summary)
                {
                    string v = (string)item["value"];
                    if (!string.IsNullOrWhiteSpace(v)) lines.Add(v.Trim());
                }
                if (lines.Count > 0)
                {
                    sb.AppendLine("Summary:");
                    sb.AppendLine(string.Join(Environment.NewLine, lines));
                    sb.AppendLine();
                }
            }

            var bullets = insights["BulletedSummary"] as JArray;
            if (bullets != null)
            {
                var lines = new List<string>();
                foreach (JObject item in bullets)
                {
                    string v = (string)item["value"];
                    if (!string.IsNullOrWhiteSpace(v)) lines.Add("• " + v.Trim());
                }
                if (lines.Count > 0)
                {
                    sb.AppendLine("Bullets:");
                    sb.AppendLine(string.Join(Environment.NewLine, lines));
                    sb.AppendLine();
                }
            }

            // When CallNotes is an array, its RTF replaces everything built above, and the Summary
            // and Bullets text is discarded. If its first value is missing or blank, the result is
            // an empty string.
            if (insights["CallNotes"] is JArray)
            {
                string v = "";
                try
                {
                    var arr = insights["CallNotes"] as JArray;
                    if (arr != null && arr.Count > 0)
                        v = arr[0]?["value"]?.ToString();
                }
                catch
                {
                }

                return FormatCallNotesRtf(v);
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Lines are routed by a small state machine. Mode 0 (before any heading) feeds the bold
        /// summary, mode 1 follows a Recap heading, and mode 2 follows any of the task-style
        /// headings. Heading lines themselves are not output.
        /// </summary>
        private static string FormatCallNotesRtf(string callNotesValue)
        {
            if (string.IsNullOrWhiteSpace(callNotesValue)) return "";
            string normalized = callNotesValue.Replace("\r\n", "\n").Replace("\r", "\n").Trim();

            var recap = new List<string>();
            var tasks = new List<string>();
            var extra = new List<string>();
            int mode = 0;

            foreach (var raw in normalized.Split(new[] { "\n" }, StringSplitOptions.None))
            {
                string line = raw.Trim();
                string heading = NormalizeHeading(line);

                if (string.Equals(heading, "Recap", StringComparison.OrdinalIgnoreCase)) { mode = 1; continue; }
                if (string.Equals(heading, "Tasks", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(heading, "Action Items", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(heading, "Follow Ups", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(heading, "Follow-ups", StringComparison.OrdinalIgnoreCase)) { mode = 2; continue; }

                string cleaned = StripBullet(line);
                if (cleaned == "") continue;

                switch (mode)
                {
                    case 1: recap.Add(cleaned); break;
                    case 2: tasks.Add(cleaned); break;
                    default: extra.Add(cleaned); break;
                }
            }

            // An empty task list still renders one "None" bullet, so the Tasks section is never
            // blank. The Recap heading is written even when it has no bullets.
            if (tasks.Count == 0) tasks.Add("None");

            string summary = string.Join("\n", extra).Trim();

            var rtf = new StringBuilder();
            string fontName = My.MySettings.Default.historyFontName;
            // Val reads the leading number of the saved size, so "10pt" gives 10. A zero, negative
            // or unreadable size falls back to 9.
            float fontSize = (float)Conversion.Val(My.MySettings.Default.historyFontSize);
            if (string.IsNullOrWhiteSpace(fontName)) fontName = "Microsoft Sans Serif";
            if (fontSize <= 0f) fontSize = 9f;

            rtf.Append("{\\rtf1\\ansi\\deff0");
            rtf.Append("{\\fonttbl{\\f0\\fnil\\fcharset0 " + EscapeRtf(fontName) + ";}}");
            // Colour index 1 (dark red) is used only for the "AI Notes" title, and cf0 returns to
            // the default colour.
            rtf.Append("{\\colortbl ;\\red192\\green0\\blue0;}");
            // RTF font sizes are in half-points, so 9pt becomes \fs18 and 10.5pt becomes \fs21.
            rtf.Append("\\fs" + Math.Round(fontSize * 2).ToString() + "\\f0 ");
            rtf.Append("\\pard\\li0\\ri0\\fi0\\sa0\\sb0 ");
            rtf.Append("\\cf1\\b\\i AI Notes \\b0\\i0\\cf0\\par");
            rtf.Append("\\b ");
            rtf.Append(EscapeRtf(summary));
            rtf.Append(" \\b0\\par\\par");
            rtf.Append("\\pard\\sa0\\sb0\\b Recap \\b0\\par");
            foreach (var r in recap)
            {
                // A negative first-line indent with a matching left indent of 160 twips makes a
                // hanging bullet, so wrapped text lines up under the first word.
                rtf.Append("\\pard\\fi-160\\li160\\bullet  ");
                rtf.Append(EscapeRtf(r));
                rtf.Append("\\par");
            }
            rtf.Append("\\pard\\par");
            rtf.Append("\\pard\\b Tasks \\b0\\par");
            foreach (var t in tasks)
            {
                rtf.Append("\\pard\\fi-160\\li160\\bullet  ");
                rtf.Append(EscapeRtf(t));
                rtf.Append("\\par");
            }
            rtf.Append("}");
            return rtf.ToString();
        }

        /// <summary>
        /// Strips markdown decoration around a heading. For example, "## Recap:" becomes "Recap"
        /// and "**Action Items:**" becomes "Action Items", so both match the headings checked
        /// above.
        /// </summary>
        private static string NormalizeHeading(string line)
        {
            return line.Trim().Trim('#', '*', '_', ' ')
                .TrimEnd(':', '.', ' ')
                .Trim('*', '_', ' ')
                .Trim();
        }

        /// <summary>
        /// Removes one leading bullet marker and a numbered prefix, then all bold markers. For
        /// example, "1. Call back" gives "Call back" and "- **Owner**: Sam" gives "Owner: Sam". A
        /// line starting with "**" is not treated as a bullet, so its bold text survives with the
        /// markers removed.
        /// </summary>
        private static string StripBullet(string line)
        {
            string s = line.Trim();
            if (s.StartsWith("•")) s = s.Substring(1).Trim();
            if (s.StartsWith("*") && !s.StartsWith("**")) s = s.Substring(1).Trim();
            if (s.StartsWith("-")) s = s.Substring(1).Trim();
            var m = System.Text.RegularExpressions.Regex.Match(s, @"^\d+[\.\)]\s+");
            if (m.Success) s = s.Substring(m.Length).Trim();
            s = s.Replace("**", "").Replace("__", "");
            return s.Trim();
        }

        private static string EscapeRtf(string text)
        {
            // Backslashes are escaped first so the backslashes added for braces are not doubled.
            // Each newline becomes a paragraph break, which is how a multi-line summary keeps its
            // lines.
            return text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\n", "\\par ");
        }
    }
}
