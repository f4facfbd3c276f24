/*
 * Turns a finished call into AI notes on an Act! history record. AttachRingSenseIfAvailableAsync
 * is the entry point: it reads the aiSummarySource and includeRecordings settings, downloads the
 * recording when an attachment or a local summary needs it, asks BuildAiSummaryDetailsAsync for
 * text, and applies text and attachment to the history on the UI thread.
 * BuildAiSummaryDetailsAsync either polls RingSense insights for the session ("ACE") or builds
 * notes from the recording ("CallManager"). TranscribeRecordingAsync and SummarizeCallAsync wrap
 * the Groq transcription and chat-completion endpoints. Failures are mostly swallowed and reported
 * as an empty string or null rather than thrown.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Act.Framework;
using Act.Shared;
using Act.Framework.Contacts;
using Act.Framework.Contacts.Addressing;
using Act.Framework.Contacts.Phone;
using System.Windows;
using System.Diagnostics.CodeAnalysis; using System.Runtime.CompilerServices;
using Settings = Seldalin.CallManager.My.MySettings;

namespace Seldalin.CallManager
{
    internal static partial class API
    {
        /// <summary>
        /// Sends the whole recording file as one multipart upload and returns the transcript text,
        /// or "" on any failure, including a missing file, a refused request or an unparsable
        /// reply.
        /// </summary>
        public async static Task<string> TranscribeRecordingAsync(string path, string prompt)
        {
            string result;
            try
            {
                // The file is read fully into memory, and a missing or locked file throws here
                // into the catch below.
                byte[] data = System.IO.File.ReadAllBytes(path);
                using (var form = new MultipartFormDataContent())
                {
                    var content = new ByteArrayContent(data);
                    // The part is labelled audio/mpeg whatever the file's extension, and the file
                    // name sent with it is the name part of the path only.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("audio/mpeg");
                    form.Add(content, "file", System.IO.Path.GetFileName(path));
                    form.Add(new StringContent(GroqTranscribeModel), "model");
                    form.Add(new StringContent("json"), "response_format");
                    // A blank prompt is left out of the form altogether rather than sent as an
                    // empty field.
                    if (!string.IsNullOrWhiteSpace(prompt))
                    {
                        form.Add(new StringContent(prompt), "prompt");
                    }

                    HttpResponseMessage resp = await sharedHttpLong.SendAsync(RcRequest(HttpMethod.Post, GroqBaseUrl + "/audio/transcriptions", form, GroqApiKey, false));
                    if (!resp.IsSuccessStatusCode)
                    {
                        string e = await resp.Content.ReadAsStringAsync();
                        // The error body is cut to MaxSmsBackfillPerRun characters plus "..." so a
                        // long HTML or JSON error does not flood the log.
                        if (e.Length > MaxSmsBackfillPerRun)
                        {
                            e = e.Substring(0, MaxSmsBackfillPerRun) + "...";
                        }
                        ErrorLog.LogError($"Transcription refused, HTTP {(int)resp.StatusCode}: {e}", null);
                        result = "";
                    }
                    else
                    {
                        string body = await resp.Content.ReadAsStringAsync();
                        var o = Newtonsoft.Json.Linq.JObject.Parse(body);
                        string text = o["text"]?.ToString();
                        // The spoken "This call is being recorded." notice is removed wherever it
                        // occurs before trimming, so a transcript holding only that notice ends up
                        // as "".
                        result = string.IsNullOrWhiteSpace(text) ? "" : text.Replace("This call is being recorded.", "").Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded in the Visual Basic Err state and cleared at once, so
                // the caller sees only the empty result.
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>
        /// Builds one system plus user chat request and returns the first choice's message text
        /// trimmed, or "" when the request is refused or the reply lacks that path.
        /// </summary>
        public async static Task<string> SummarizeCallAsync(string transcript, string direction, string callContext)
        {
            string result;
            try
            {
                string systemPrompt = SummarySystemPrompt;
                string directionText;
                // Direction is matched case-insensitively, so "outbound" and "OUTBOUND" both pick
                // the outbound sentence; null or any other value gives the unknown sentence.
                if (string.Equals(direction, "Outbound", StringComparison.OrdinalIgnoreCase))
                {
                    directionText = "This was an outbound call: our side placed it.";
                }
                else if (string.Equals(direction, "Inbound", StringComparison.OrdinalIgnoreCase))
                {
                    directionText = "This was an inbound call: the other party called us.";
                }
                else
                {
                    directionText = "Call direction unknown.";
                }
                string contextText = string.IsNullOrWhiteSpace(callContext) ? "" : (" " + callContext);
                // For example, direction "Inbound" with context "Existing customer." gives "This
                // was an inbound call: the other party called us. Existing customer." followed by
                // a blank line, "Transcript:" and the transcript; an empty context adds nothing,
                // not even the space.
                string text = string.Format("{0}{1}", directionText, contextText) + "\n\nTranscript:\n" + transcript;

                Newtonsoft.Json.Linq.JObject o = new Newtonsoft.Json.Linq.JObject
                {
                    { "model", GroqSummaryModel },
                    { "temperature", 0.3 },
                    { "max_tokens", 1200 },
                    { "messages", new Newtonsoft.Json.Linq.JArray
                        {
                            new Newtonsoft.Json.Linq.JObject { { "role", "system" }, { "content", systemPrompt } },
                            new Newtonsoft.Json.Linq.JObject { { "role", "user" }, { "content", text } }
                        }
                    }
                };

                using (var content = new StringContent(o.ToString(), System.Text.Encoding.UTF8, "application/json"))
                {
                    HttpResponseMessage resp = await sharedHttpLong.SendAsync(RcRequest(HttpMethod.Post, GroqBaseUrl + "/chat/completions", content, GroqApiKey, false));
                    // Unlike transcription, a refused summary request is not logged; it just
                    // yields "".
                    if (!resp.IsSuccessStatusCode)
                    {
                        result = "";
                    }
                    else
                    {
                        string body = await resp.Content.ReadAsStringAsync();
                        var r = Newtonsoft.Json.Linq.JObject.Parse(body);
                        // Each step of choices[0].message.content is null-guarded, so a reply
                        // without that path becomes "" rather than null.
                        result = (r["choices"]?[0]?["message"]?["content"]?.ToString() ?? "").Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }

        /// <summary>
        /// Polls the RingSense insights endpoint up to attempts times, returning the first response
        /// that HasInsights accepts, or null when the session id is blank, attempts is zero or
        /// less, access is refused, throttling is reported or every attempt is used up.
        /// </summary>
        public async static Task<Newtonsoft.Json.Linq.JObject> GetRingSenseInsightsBySessionAsync(string sessionId, string domain, int attempts, int gap)
        {
            if (string.IsNullOrWhiteSpace(sessionId))
            {
                return null;
            }
            // Only the session id is escaped; domain is inserted into the path as given.
            string url = string.Format("{0}/ai/ringsense/v1/public/accounts/~/domains/{1}/sessions/{2}/insights", API.APIURL, domain, Uri.EscapeDataString(sessionId));
            for (int i = 1; i <= attempts; i++)
            {
                HttpResponseMessage resp = null;
                string bodyText = "";
                try
                {
                    resp = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, url, null, null, true));
                    bodyText = await resp.Content.ReadAsStringAsync();
                    if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (!string.IsNullOrWhiteSpace(bodyText))
                        {
                            var insights = Newtonsoft.Json.Linq.JObject.Parse(bodyText);
                            if (API.HasInsights(insights))
                            {
                                return insights;
                            }
                        }
                        // A 200 reply with no usable insights counts as not ready yet: it waits
                        // InsightsPollGap(i, gap) and tries again unless this was the last
                        // attempt.
                        if (i >= attempts)
                        {
                            return null;
                        }
                        await Task.Delay(API.InsightsPollGap(i, gap));
                    }
                    else
                    {
                        if (resp.StatusCode == System.Net.HttpStatusCode.Forbidden)
                        {
                            return null;
                        }
                        if (resp.StatusCode == (System.Net.HttpStatusCode)429)
                        {
                            ErrorLog.LogError("RingSense notes given up on: RingCentral is throttling and asking again would keep it that way", null);
                            return null;
                        }
                        // 404 and 400 are treated as insights not yet available and retried; any
                        // other status throws, which the catch in this same iteration swallows, so
                        // the loop moves on to the next attempt without the delay.
                        if (resp.StatusCode != System.Net.HttpStatusCode.NotFound && resp.StatusCode != System.Net.HttpStatusCode.BadRequest)
                        {
                            throw new Exception(string.Format("RingSense failed: {0} {1}, body: {2}", (int)resp.StatusCode, resp.ReasonPhrase, bodyText));
                        }
                        if (i >= attempts)
                        {
                            return null;
                        }
                        await Task.Delay(API.InsightsPollGap(i, gap));
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless there is a history and CallCouldHaveAssets accepts the call log;
        /// otherwise gathers AI text and an optional recording attachment and writes whichever
        /// exist onto the history.
        /// </summary>
        public async static Task AttachRingSenseIfAvailableAsync(Newtonsoft.Json.Linq.JObject callLog, Act.Framework.Histories.History hist, string sessionId, string recordingId, string direction, string recordingSource)
        {
            if (hist == null || !API.CallCouldHaveAssets(callLog))
            {
                return;
            }
            string aiSummarySource = Settings.Default.aiSummarySource;
            // This flag is true for every aiSummarySource other than "Off", including a null
            // setting; in that null case BuildAiSummaryDetailsAsync matches no source and returns
            // "".
            bool includeRecording = !string.Equals(aiSummarySource, "Off", StringComparison.OrdinalIgnoreCase);
            bool attachRecording = string.Equals(Settings.Default.includeRecordings, "True", StringComparison.OrdinalIgnoreCase);
            bool summarizeLocally = includeRecording && string.Equals(aiSummarySource, "CallManager", StringComparison.OrdinalIgnoreCase);
            string localRecordingPath = "";
            // The recording is downloaded once and shared: the same local file feeds both the
            // attachment and a CallManager summary.
            if (attachRecording || summarizeLocally)
            {
                localRecordingPath = await API.DownloadRecordingFileAsync(recordingId, recordingSource);
            }
            object attachment = null;
            try
            {
                try
                {
                    string aiText = "";
                    if (includeRecording)
                    {
                        aiText = await API.BuildAiSummaryDetailsAsync(sessionId, recordingId, direction, recordingSource, localRecordingPath);
                    }
                    if (attachRecording)
                    {
                        attachment = API.BuildAttachmentFromFile(localRecordingPath);
                    }
                    // Control.Invoke runs ApplyAiNotesToHistory synchronously on the thread that
                    // owns the Act! window, since this method may resume on a thread-pool thread
                    // after the awaits.
                    if (!string.IsNullOrWhiteSpace(aiText) || attachment != null)
                    {
                        ((Control)Module1.actapp).Invoke(new Action(() => API.ApplyAiNotesToHistory(hist, aiText, attachment)));
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            finally
            {
                // The downloaded file is deleted unless an attachment was built from it, so it
                // stays on disk only in that case.
                if (!string.IsNullOrWhiteSpace(localRecordingPath) && attachment == null)
                {
                    try
                    {
                        System.IO.File.Delete(localRecordingPath);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the summary source from the aiSummarySource setting and returns its text, or ""
        /// for an unknown source, no text or any failure.
        /// </summary>
        public async static Task<string> BuildAiSummaryDetailsAsync(string sessionId, string recordingId, string direction, string recordingSource, string localRecordingPath)
        {
            string result;
            string source = Settings.Default.aiSummarySource;
            try
            {
                string aiText = "";
                if (string.Equals(source, "ACE", StringComparison.OrdinalIgnoreCase))
                {
                    // RingSense insights are polled in the "pbx" domain for up to 12 attempts,
                    // with FirstCallLogWait passed as the base gap.
                    Newtonsoft.Json.Linq.JObject payload = await API.GetRingSenseInsightsBySessionAsync(sessionId, "pbx", 12, FirstCallLogWait);
                    aiText = API.ExtractRingSenseText(payload);
                }
                else if (string.Equals(source, "CallManager", StringComparison.OrdinalIgnoreCase))
                {
                    string text = API.GetAiCallContext(sessionId);
                    // A recording already downloaded by the caller is reused; without one, notes
                    // are fetched by recording id and source instead.
                    if (!string.IsNullOrWhiteSpace(localRecordingPath))
                    {
                        aiText = await API.BuildSeldalinAiNotesFromFileAsync(localRecordingPath, direction, text);
                    }
                    else
                    {
                        aiText = await API.GetSeldalinCallNotesAsync(recordingId, direction, recordingSource, text);
                    }
                }
                result = (string.IsNullOrWhiteSpace(aiText) ? "" : aiText);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }
    }
}
