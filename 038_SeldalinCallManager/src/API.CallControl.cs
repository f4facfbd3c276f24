/*
 * Runs call-control requests against a telephony REST API for the active call: hold or resume,
 * mute, starting a recording, and fetching a finished recording. HoldOrResumeCallAsync and
 * MuteCallAsync first await GetSessionParties, which refreshes the shared partyID, and then build
 * party URLs from the shared sessionID and partyID. The hold button's Tag carries the toggle
 * state: "" before holding, "Hold" after. GetRecordingContentUri polls until the recording exposes
 * a contentUri, which DownloadRecordingBase64 then fetches as Base64. Four of the six methods turn
 * errors into a false or empty result; GetSessionParties lets them propagate, and
 * StartCallRecordingAsync rethrows.
 */
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;

namespace Seldalin.CallManager
{
    internal static partial class API
    {
        public async static Task HoldOrResumeCallAsync()
        {
            // Saved so the catch can roll the toggle back if any later step throws.
            object previousTag = seldalinToolBar.holdResumeCall.Tag;
            try
            {
                // Awaited only for its side effect on partyID; the returned list is discarded.
                await GetSessionParties(sessionID);
                if (string.IsNullOrEmpty(sessionID) | string.IsNullOrEmpty(partyID))
                {
                    throw new Exception("No active call or party found.");
                }
                string sURL;
                // An empty Tag means the call is not held yet, so this click sends hold.
                if (Operators.ConditionalCompareObjectEqual(seldalinToolBar.holdResumeCall.Tag, "", false))
                {
                    // Hold the call
                    sURL = string.Format(APIURL + "/restapi/v1.0/account/~/telephony/sessions/{0}/parties/{1}/hold", sessionID, partyID);
                    // The Tag is flipped before the request so the UI callback below can read the
                    // new state; the catch undoes it on failure.
                    seldalinToolBar.holdResumeCall.Tag = "Hold";
                }
                else
                {
                    // Resume the call
                    sURL = string.Format(APIURL + "/restapi/v1.0/account/~/telephony/sessions/{0}/parties/{1}/unhold", sessionID, partyID);
                    seldalinToolBar.holdResumeCall.Tag = "";
                }
                var content = new StringContent("{}", Encoding.UTF8, "application/json");
                var response = await sharedHttp.SendAsync(RcRequest(HttpMethod.Post, sURL, content));
                if (response.IsSuccessStatusCode)
                {
                    // Invoke runs the icon change on the thread that owns Module1.actapp's
                    // controls.
                    Module1.actapp.Invoke(new Action(() =>
                    {
                        try
                        {
                            // "Hold" means the call is now held, so the button shows the resume
                            // image for the next click.
                            if (Operators.ConditionalCompareObjectEqual(seldalinToolBar.holdResumeCall.Tag, "Hold", false))
                            {
                                seldalinToolBar.holdResumeCall.Image = My.Resources.Resources.resumeCall;
                            }
                            else
                            {
                                seldalinToolBar.holdResumeCall.Image = My.Resources.Resources.holdCall;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Setting and then clearing the project error discards any
                            // image-loading failure without affecting the call state.
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                    }));
                }
                else
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    throw new Exception(string.Format("Failed to put party {0} in session {1} on hold: {2}", partyID, sessionID, responseBody));
                }
            }
            catch (Exception ex)
            {
                // Restoring the Tag makes the next click retry the same action, not the opposite
                // one.
                seldalinToolBar.holdResumeCall.Tag = previousTag;
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        public async static Task<bool> MuteCallAsync(bool muted)
        {
            try
            {
                await GetSessionParties(sessionID);
                if (string.IsNullOrEmpty(sessionID) | string.IsNullOrEmpty(partyID))
                    return false;

                // Parties API: PATCH /telephony/sessions/{sessionId}/parties/{partyId}
                // Body: {"muted":true|false}
                // A 404 is accepted as well as a success status.
                string sURL = string.Format(APIURL + "/restapi/v1.0/account/~/telephony/sessions/{0}/parties/{1}", sessionID, partyID);
                // For example, muted = true sends {"muted":true}.
                string body = muted ? "{\"muted\":true}" : "{\"muted\":false}";
                using (var request = new HttpRequestMessage(new HttpMethod("PATCH"), sURL))
                {
                    // This request is built directly and carries the bearer token from TokenStore
                    // itself.
                    request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                    request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                    var response = await sharedHttp.SendAsync(request);
                    // A 2xx response or a 404 both yield true; any other status yields false.
                    return response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.NotFound;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                // Any thrown error, including one from GetSessionParties, is reported to the
                // caller as false.
                return false;
            }
        }

        /// <summary>
        /// The useful output is the side effect on partyID and on the saved lastUsedDeviceID; the
        /// list it returns stays empty.
        /// </summary>
        public async static Task<List<ValueTuple<string, string>>> GetSessionParties(string sessionID)
        {
            List<ValueTuple<string, string>> result;
            try
            {
                var respon = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, string.Format(APIURL + "/restapi/v1.0/account/~/telephony/sessions/{0}", sessionID)));
                JObject jObject = JObject.Parse(await respon.Content.ReadAsStringAsync());
                List<ValueTuple<string, string>> list = new List<ValueTuple<string, string>>();
                // A missing or empty parties array skips the loop, leaving partyID unchanged.
                if (jObject.Property("parties") != null && jObject["parties"].HasValues)
                {
                    foreach (JObject party in (IEnumerable<JToken>)jObject["parties"])
                    {
                        string id = party["id"]?.ToString();
                        string direction = party["direction"]?.ToString();

                        // Find our party by its direction
                        if (Operators.CompareString(direction, calldirection, false) == 0)
                        {
                            partyID = id;
                        }

                        // Remember the device an outbound party with an accountId called from.
                        if (party["accountId"] != null && string.CompareOrdinal(direction, "Outbound") == 0)
                        {
                            string sLastUsedDevice = party["from"]?["deviceId"]?.ToString();
                            if (!string.IsNullOrEmpty(sLastUsedDevice))
                            {
                                // Settings are written only when the device ID changes, so
                                // repeated lookups for the same call do not save every time.
                                if (string.CompareOrdinal(My.MySettingsProperty.Settings.lastUsedDeviceID, sLastUsedDevice) != 0)
                                {
                                    My.MySettingsProperty.Settings.lastUsedDeviceID = sLastUsedDevice;
                                    My.MySettingsProperty.Settings.Save();
                                }
                            }
                        }
                    }
                }
                result = list;
            }
            finally { }
            return result;
        }

        /// <summary>
        /// The sessionID and partyID parameters hide the shared fields of the same names, so the
        /// caller chooses which call is recorded.
        /// </summary>
        public async static Task StartCallRecordingAsync(string accessToken, string sessionID, string partyID)
        {
            try
            {
                if (string.IsNullOrEmpty(sessionID) | string.IsNullOrEmpty(partyID))
                {
                    throw new Exception("No active call found.");
                }
                // POST with an empty JSON object starts recording for that party.
                string url = string.Format(APIURL + "/restapi/v1.0/account/~/telephony/sessions/{0}/parties/{1}/recordings", sessionID, partyID);
                var content = new StringContent("{}", Encoding.UTF8, "application/json");
                var response = await sharedHttp.SendAsync(RcRequest(HttpMethod.Post, url, content));
                string responseBody = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(string.Format("Failed to start call recording: {0}", responseBody));
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                // The rethrow lets the caller see the failure, unlike the other methods here that
                // swallow it.
                throw;
            }
        }

        public async static Task<string> GetRecordingContentUri(string sRecordingId)
        {
            string result;
            try
            {
                // Six attempts, each preceded by its delay: the first check comes after 15 s, and
                // the last after 15+15+30+60+60+60 = 240 s in total.
                int[] backoffMs = { 15000, 15000, 30000, 60000, 60000, 60000 };
                foreach (var delay in backoffMs)
                {
                    await System.Threading.Tasks.Task.Delay(delay);
                    string sURL = string.Format("{0}/restapi/v1.0/account/~/recording/{1}", APIURL, sRecordingId);
                    var recResp = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, sURL));
                    // A 429 ends polling at once with "" instead of spending the remaining
                    // attempts.
                    if (recResp.StatusCode == (HttpStatusCode)429)
                    {
                        // Throttled: give up instead of asking again.
                        ErrorLog.LogError("Recording given up on: RingCentral is throttling and asking again would keep it that way");
                        return "";
                    }
                    var recRespStr = await recResp.Content.ReadAsStringAsync();
                    JObject jObject = JObject.Parse(recRespStr);
                    // With no contentUri yet the loop waits the next delay and asks again.
                    if (jObject["contentUri"] != null)
                    {
                        return jObject["contentUri"].ToString();
                    }
                }
                // All six attempts passed without a contentUri, so the caller gets "".
                result = "";
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                result = "";
                ProjectData.ClearProjectError();
            }
            return result;
        }

        public async static Task<string> DownloadRecordingBase64(string sContentUri)
        {
            string result;
            try
            {
                // The content URI is fetched through RcRequest as well, the same way as the other
                // API calls.
                var resp = await sharedHttp.SendAsync(RcRequest(HttpMethod.Get, sContentUri));
                // A non-2xx status throws here and ends as "" in the catch.
                resp.EnsureSuccessStatusCode();
                byte[] recordingBytes = await resp.Content.ReadAsByteArrayAsync();
                // Base64 output is about four thirds of the input size; for example, 3 bytes
                // become 4 characters.
                string base64String = Convert.ToBase64String(recordingBytes);
                result = base64String;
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
