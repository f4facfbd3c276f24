/*
 * Turns a phone call into AI-written notes by talking to RingCentral's call-log and recording
 * endpoints and to Groq's chat and audio-transcription endpoints. GetSeldalinCallNotesAsync
 * downloads a recording to a temporary file and hands it to BuildSeldalinAiNotesFromFileAsync,
 * which transcribes it with GroqTranscribeAsync, summarizes the transcript through
 * SummarizeCallAsync and formats the result as RTF. The temporary file is deleted afterwards.
 * FetchRingCentralCall separately polls the call log for one session after a randomized first
 * wait. When the Groq key is blank or unset, the note-building methods return empty strings but
 * GroqTranscribeAsync throws.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Seldalin.CallManager
{
    internal static partial class API
    {
        /// <summary>
        /// Returns the first call-log record for the session, or null when the id is blank, when
        /// all 12 tries fail, or when the server answers 429.
        /// </summary>
        public static async Task<JObject> FetchRingCentralCall(string sessionId)
        {
            if (string.IsNullOrWhiteSpace(sessionId))
                return null;

            // The query asks for up to 100 detailed rows, but only records[0] is ever returned.
            var url = $"{APIURL}/restapi/v1.0/account/~/extension/~/call-log"
                      + $"?sessionId={Uri.EscapeDataString(sessionId)}&view=Detailed&perPage=100";
            string detail = "no response";
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                http.DefaultRequestHeaders.Accept.Clear();
                http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                int waitMs;
                // The lock is there because pollJitter is a shared Random, and Random is not
                // thread-safe. Next(0, 2000) adds 0 to 1999 ms, so a FirstCallLogWait of 5000
                // gives a wait of 5000 to 6999 ms. The checked block throws OverflowException
                // outside the try, so that exception reaches the caller.
                lock (pollJitter)
                    waitMs = checked(FirstCallLogWait + pollJitter.Next(0, 2000));
                await Task.Delay(waitMs);

                // Each failed or incomplete attempt waits CallLogPollGap(attempt) before the next
                // one. There is no wait after the twelfth attempt.
                for (int attempt = 1; attempt <= 12; attempt++)
                {
                    try
                    {
                        var response = await http.GetAsync(url);
                        detail = $"HTTP {(int)response.StatusCode}";
                        ErrorLog.NoteRequest("GET", new Uri(url), (int)response.StatusCode, response.Headers);
                        // Throttling ends all polling at once rather than retrying, and falls
                        // through to the final error log with this detail.
                        if (response.StatusCode == (HttpStatusCode)429)
                        {
                            detail = "throttled, stopped asking";
                            break;
                        }

                        string body = await response.Content.ReadAsStringAsync();
                        // A non-success status other than 429 keeps the "HTTP n" detail and is
                        // retried after the gap at the bottom of the loop.
                        if (response.IsSuccessStatusCode)
                        {
                            var records = JObject.Parse(body)["records"] as JArray;
                            if (records == null || records.Count == 0)
                                detail = "no records";
                            if (records != null && records.Count > 0)
                            {
                                var record = (JObject)records[0];
                                // Sometimes the call-log row comes back with its
                                // most informative fields (recording, result,
                                // direction) still missing even though the call
                                // itself is real and has ended. Give it a few
                                // more tries before settling for what we have.
                                if (attempt < 12 && !RecordLooksComplete(record))
                                {
                                    // The continue skips the delay at the bottom of the loop, so
                                    // each attempt waits only once. On attempt 12 an incomplete
                                    // record is returned as it stands.
                                    await Task.Delay(CallLogPollGap(attempt));
                                    continue;
                                }

                                return record;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Network errors, JSON parse errors and a cast failure on records[0] are
                        // all kept as the last detail and retried.
                        detail = ex.Message;
                    }

                    if (attempt < 12)
                        await Task.Delay(CallLogPollGap(attempt));
                }
            }

            ErrorLog.LogError($"No RingCentral call log for session {sessionId} after 12 tries, last answer: {detail}", null);
            return null;
        }

        /// <summary>
        /// Returns an empty string when the key is missing or the reply has no message content. A
        /// non-success status throws with the code and the response body.
        /// </summary>
        public static async Task<string> GroqSummarizeAsync(string systemPrompt, string userContent, int maxTokens)
        {
            if (string.IsNullOrWhiteSpace(GroqApiKey) || GroqApiKey == "PASTE_GROQ_API_KEY_HERE")
                return "";

            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromMinutes(2);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GroqApiKey);

            // Temperature 0 keeps the summaries as repeatable as the model allows.
            var body = new JObject
            {
                ["model"] = GroqSummaryModel,
                ["temperature"] = 0.0,
                ["max_tokens"] = maxTokens,
                ["messages"] = new JArray
                {
                    new JObject { ["role"] = "system", ["content"] = systemPrompt },
                    new JObject { ["role"] = "user", ["content"] = userContent }
                }
            };

            using var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            var response = await client.PostAsync($"{GroqBaseUrl}/chat/completions", content);
            string payload = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new ApplicationException("Groq API error " + (int)response.StatusCode + " - " + payload);

            var json = JObject.Parse(payload);
            return json["choices"]?[0]?["message"]?["content"]?.ToString() ?? "";
        }

        /// <summary>
        /// Saves a RingCentral recording to the temp folder and returns its path. Any failure, a
        /// non-success status or an empty body gives an empty string instead of an exception. The
        /// caller owns the file and must delete it.
        /// </summary>
        public static async Task<string> DownloadRingCentralBinaryAsync(string url)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(url))
                    return "";

                var req = RcRequest(HttpMethod.Get, url, null, null, false);
                var response = await sharedHttpLong.SendAsync(req);
                if (!response.IsSuccessStatusCode) return "";
                byte[] data = await response.Content.ReadAsByteArrayAsync();
                if (data == null || data.Length == 0) return "";

                // The file extension comes from the response's media type, so a missing
                // Content-Type still yields whatever RecordingExtensionFor returns for null.
                string ext = RecordingExtensionFor(response.Content.Headers.ContentType?.MediaType);
                string tempPath = Path.Combine(
                    Path.GetTempPath(),
                    "CallRecording_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") + "." + ext);
                File.WriteAllBytes(tempPath, data);
                return tempPath;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static async Task<string> GetSeldalinCallNotesAsync(string recordingUrl, string existingNote, string recordingId, string comment)
        {
            if (string.IsNullOrWhiteSpace(GroqApiKey) || GroqApiKey == "PASTE_GROQ_API_KEY_HERE")
                return "";
            // Either a URL or a recording id is enough to try a download; only both being blank
            // stops here.
            if (string.IsNullOrWhiteSpace(recordingUrl) && string.IsNullOrWhiteSpace(recordingId))
                return "";

            string localFile = await DownloadRecordingFileAsync(recordingUrl, recordingId);
            if (string.IsNullOrWhiteSpace(localFile))
                return "";

            try
            {
                return await BuildSeldalinAiNotesFromFileAsync(localFile, existingNote, comment);
            }
            finally
            {
                // The finally block removes the downloaded file even if note building throws.
                // Delete errors are ignored so they cannot hide the result.
                try { File.Delete(localFile); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Any exception from transcription, summarizing or formatting becomes an empty string, and
        /// so does a blank transcript or summary.
        /// </summary>
        public static async Task<string> BuildSeldalinAiNotesFromFileAsync(string audioPath, string existingNote, string comment)
        {
            if (string.IsNullOrWhiteSpace(GroqApiKey) || GroqApiKey == "PASTE_GROQ_API_KEY_HERE")
                return "";
            if (string.IsNullOrWhiteSpace(audioPath) || !File.Exists(audioPath))
                return "";

            try
            {
                string transcript = await GroqTranscribeAsync(audioPath, comment);
                if (string.IsNullOrWhiteSpace(transcript))
                    return "";

                string note = await SummarizeCallAsync(transcript, existingNote, comment);
                if (string.IsNullOrWhiteSpace(note))
                    return "";
                return FormatCallNotesRtf(note);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Unlike the other entry points, this method throws on a missing key, a missing file or a
        /// failed request instead of returning an empty string.
        /// </summary>
        public static async Task<string> GroqTranscribeAsync(string filePath, string comment)
        {
            if (string.IsNullOrWhiteSpace(GroqApiKey) || GroqApiKey == "PASTE_GROQ_API_KEY_HERE")
                throw new ApplicationException("GroqApiKey is not set on the API tab - core.js has no transcribe endpoint or UX for it.");
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                throw new ApplicationException($"Call recording file not found: {filePath}");

            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromMinutes(10);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", GroqApiKey);

            using var form = new MultipartFormDataContent();
            // The whole recording is read into memory before upload. The 10-minute timeout allows
            // for long files.
            using var fileContent = new ByteArrayContent(File.ReadAllBytes(filePath));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(RecordingMimeTypeFor(filePath));
            form.Add(fileContent, "file", Path.GetFileName(filePath));
            form.Add(new StringContent(GroqTranscribeModel), "model");
            // verbose_json is requested, but only the top-level "text" field is read below.
            form.Add(new StringContent("verbose_json"), "response_format");
            // A non-blank comment is sent as the transcription prompt to guide wording and
            // spelling.
            if (!string.IsNullOrWhiteSpace(comment))
                form.Add(new StringContent(comment), "prompt");

            var response = await client.PostAsync($"{GroqBaseUrl}/audio/transcriptions", form);
            string body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new ApplicationException("Groq transcribe error " + (int)response.StatusCode + " - " + body);

            var json = JObject.Parse(body);
            return json["text"]?.ToString() ?? "";
        }

    }
}
