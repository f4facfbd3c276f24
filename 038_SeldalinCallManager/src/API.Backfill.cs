/*
 * Imports RingCentral call-log and SMS records into Act history in capped batches, and saves call
 * recordings to temp files. Both backfill methods check the access token and start from a UTC
 * cursor stored in settings, or from a lookback window when the cursor is unset. They fetch and
 * sort the records, import each one, log and swallow failures per record, then advance and save
 * the cursor. DownloadRecordingFileAsync tries a media URI first and falls back to
 * DownloadRecording, which resolves a URI from the recording id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Act.Framework.Contacts;
using Act.Framework.Contexts;
using Act.Framework.Extensibility;
using Act.Framework.Providers.Contact;
using Act.Framework.Providers.History;
using Act.Framework.Histories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.VisualBasic.CompilerServices;
using Seldalin.CallManager;

namespace Seldalin.CallManager
{
    internal static partial class API
    {

        /// <summary>
        /// Downloads a call recording via the RingCentral API.
        /// </summary>
        internal static async Task<string> DownloadRecording(string recordingId)
        {
            // Any exception, whether from the network or the file write, yields "", so callers
            // check for an empty string rather than catching.
            try
            {
                // Try to get the download URL first
                string downloadUrl = await GetRecordingContentUri(recordingId);
                if (string.IsNullOrEmpty(downloadUrl))
                    return "";
                // Only a successful HTTP response is written to disk; any other status returns "".
                HttpResponseMessage response = await sharedHttpLong.SendAsync(RcRequest(HttpMethod.Get, downloadUrl, null, null, false));
                if (!response.IsSuccessStatusCode)
                    return "";
                byte[] bytes = await response.Content.ReadAsByteArrayAsync();
                string tempPath = System.IO.Path.GetTempPath();
                // The media type can be null when the response has no Content-Type header, and
                // that null is passed on.
                string ext = RecordingExtensionFor(response.Content.Headers.ContentType?.MediaType);
                // Local time to the second plus the id means two downloads of the same id within
                // one second share a path, and the later write replaces the earlier file.
                string fileName = System.IO.Path.Combine(tempPath, "CallRecording_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_" + recordingId + "." + ext);
                System.IO.File.WriteAllBytes(fileName, bytes);
                return fileName;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("DownloadRecording failed: " + ex.Message);
                return "";
            }
        }

        internal static async Task BackfillCallLogHistoryAsync(int lookbackHours)
        {
            EnsureAccessTokenIsValid();

            DateTime now = DateTime.UtcNow;
            DateTime dateFrom = My.MySettingsProperty.Settings.LastCallLogSyncUtc;
            // DateTime.MinValue marks a cursor that was never set; with lookbackHours 24 the
            // window starts 24 hours before now.
            if (DateTime.Compare(dateFrom, DateTime.MinValue) == 0)
            {
                dateFrom = now.AddHours(checked(0 - lookbackHours));
            }
            dateFrom = ClampBackfillStart(dateFrom, now);

            List<JObject> records = await GetCallLogAsync(dateFrom, now);
            // Records whose startTime cannot be parsed sort first, as DateTime.MinValue.
            List<JObject> ordered = records.OrderBy(r => RingCentralTime((string)r["startTime"]) ?? DateTime.MinValue).ToList();
            // Only the earliest MaxBackfillPerRun records are imported, and the rest wait for
            // later runs.
            bool hasMore = ordered.Count > MaxBackfillPerRun;
            if (hasMore)
                ordered = ordered.Take(MaxBackfillPerRun).ToList();

            foreach (JObject record in ordered)
            {
                string sessionId = (string)record["telephonySessionId"];
                // Records without a telephony session id are skipped.
                if (string.IsNullOrWhiteSpace(sessionId))
                    continue;
                string result = "";
                // A result that cannot be cast to string is swallowed and leaves result as "", so
                // the record is imported.
                try { result = (string)record["result"]; } catch { }
                if (string.Equals(result, "Missed", StringComparison.OrdinalIgnoreCase))
                    continue;

                try
                {
                    History history = await CreateHistoryFromCallLogRecordAsync(record, "", "", "");
                    string recordingId = RecordingIdFromRecord(record);
                    string direction = record["direction"]?.ToString();
                    string recordingUri = RecordingUriFromRecord(record);
                    await AttachRingSenseIfAvailableAsync(record, history, sessionId, recordingId, direction, recordingUri);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Call log backfill import failed: " + ex.Message);
                }

                // The pause follows each attempted import, including failed ones; records skipped
                // by continue get no pause.
                await System.Threading.Tasks.Task.Delay(2500);
            }

            // After a capped batch the cursor moves one second past the last imported start time,
            // so the next fetch resumes after it. Records sharing that exact second that were cut
            // off are not fetched again.
            if (hasMore && ordered.Count > 0)
            {
                // If the last startTime is unparseable, the current cursor is kept and only
                // advanced by one second.
                DateTime lastStart = RingCentralTime((string)ordered[ordered.Count - 1]["startTime"]) ?? My.MySettingsProperty.Settings.LastCallLogSyncUtc;
                My.MySettingsProperty.Settings.LastCallLogSyncUtc = lastStart.AddSeconds(1);
            }
            else
            {
                // The cursor takes the now value captured before the fetch, so records created
                // during the run fall into the next window.
                My.MySettingsProperty.Settings.LastCallLogSyncUtc = now;
            }
            My.MySettingsProperty.Settings.Save();
        }

        /// <summary>
        /// Downloads a recording from its media URI, falling back to its recording id.
        /// </summary>
        internal static async Task<string> DownloadRecordingFileAsync(string recordingId, string recordingUri)
        {
            // A failed or empty URI download returns "", which triggers the id fallback below.
            string localPath = "";
            if (!string.IsNullOrWhiteSpace(recordingUri))
                localPath = await DownloadRingCentralBinaryAsync(recordingUri);
            if (string.IsNullOrWhiteSpace(localPath) && !string.IsNullOrWhiteSpace(recordingId))
                localPath = await DownloadRecording(recordingId);
            return localPath;
        }

        internal static async Task BackfillSmsHistoryAsync(int lookbackHours)
        {
            // When SMS history is off, the method returns without touching the cursor.
            if (!My.MySettingsProperty.Settings.textHistory)
                return;

            EnsureAccessTokenIsValid();

            DateTime now = DateTime.UtcNow;
            DateTime dateFrom = My.MySettingsProperty.Settings.LastSmsSyncUtc;
            if (DateTime.Compare(dateFrom, DateTime.MinValue) == 0)
            {
                dateFrom = now.AddHours(checked(0 - lookbackHours));
            }
            dateFrom = ClampBackfillStart(dateFrom, now);

            List<JObject> records = await FetchSmsRecordsAsync(dateFrom, now);
            List<JObject> ordered = records.OrderBy(r => SmsCreationTime(r)).ToList();
            bool hasMore = ordered.Count > MaxSmsBackfillPerRun;
            if (hasMore)
                ordered = ordered.Take(MaxSmsBackfillPerRun).ToList();

            // These are substring checks, so one setting value can enable both directions. If it
            // matches neither, every message is skipped, yet the cursor still advances.
            bool includeSent = My.MySettingsProperty.Settings.textHistoryDirection.Contains("sent");
            bool includeReceived = My.MySettingsProperty.Settings.textHistoryDirection.Contains("received");

            foreach (JObject message in ordered)
            {
                JObject record = message;
                try
                {
                    // A missing direction counts as inbound.
                    string direction = record["direction"]?.ToString() ?? "";
                    bool isOutbound = string.Equals(direction, "Outbound", StringComparison.OrdinalIgnoreCase);
                    if (isOutbound && !includeSent)
                        continue;
                    if (!isOutbound && !includeReceived)
                        continue;

                    string text = record["subject"]?.ToString() ?? "";
                    // Messages whose subject is empty or whitespace are skipped.
                    if (Operators.CompareString(text.Trim(), "", false) == 0)
                        continue;

                    string phoneNumber = "";
                    if (isOutbound)
                    {
                        // For outbound messages only the first recipient's number is used.
                        JArray toArr = record["to"] as JArray;
                        if (toArr != null && toArr.Count > 0)
                            phoneNumber = toArr[0]["phoneNumber"]?.ToString();
                    }
                    else
                    {
                        phoneNumber = record["from"]?["phoneNumber"]?.ToString();
                    }

                    if (string.IsNullOrWhiteSpace(phoneNumber))
                        continue;

                    DateTime messageTime = SmsCreationTime(record);
                    // The type name and subject prefix depend on direction. Start and end times
                    // match because a text has no duration.
                    await ActHistoryService.CreateHistoryAsync(new HistoryRequest
                    {
                        PhoneNumber = phoneNumber,
                        HistoryTypeName = isOutbound ? "SMS Sent" : "SMS Received",
                        Subject = (isOutbound ? "To: " : "From: ") + FormatPhoneNumberNicely(phoneNumber),
                        Details = text,
                        StartTimeUtc = messageTime,
                        EndTimeUtc = messageTime,
                    });
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("SMS history backfill import failed: " + ex.Message);
                }
            }

            if (hasMore && ordered.Count > 0)
            {
                // Unlike the call-log path, this uses SmsCreationTime directly, with no fallback
                // to the stored cursor.
                My.MySettingsProperty.Settings.LastSmsSyncUtc = SmsCreationTime(ordered[ordered.Count - 1]).AddSeconds(1);
            }
            else
            {
                My.MySettingsProperty.Settings.LastSmsSyncUtc = now;
            }
            My.MySettingsProperty.Settings.Save();
        }
    }
}
