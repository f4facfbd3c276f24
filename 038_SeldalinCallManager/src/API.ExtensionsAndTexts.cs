/*
 * Keeps the add-in's cached telephony data current and wraps several calls to the telephony REST
 * API. Extension-to-direct-number and extension-to-name maps are rebuilt on a time-to-live basis
 * and shared through static fields. Other methods load the signed-in extension's devices, store
 * the account owner's name and email in saved settings, send an SMS with optional history logging,
 * and hang up the current call session. Every call reads `APIURL`, and most also read
 * `TokenStore.AccessToken`, so both must be set first.
 */
using Act.Framework;
using Act.Framework.Collections;
using Act.Framework.Communications;
using Act.Framework.Contacts;
using Act.Framework.Identity;
using Act.Framework.Jobs;
using Act.UI;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic.MyServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;


namespace Seldalin.CallManager
{
    internal static partial class API
    {
        /// <summary>
        /// Both maps are replaced together. Even when a request fails, whatever was collected,
        /// possibly nothing, is stored, so readers never see a null map after the first run.
        /// </summary>
        private async static Task EnsureExtensionMapsFresh()
        {
            // `&&` binds tighter than `||`, so this returns when the maps exist and are still
            // inside the TTL, or whenever there is no access token, whether or not maps exist.
            if (extensionDirectNumbers != null && DateTime.UtcNow - extensionMapsLoadedUtc < ExtensionMapTtl || string.IsNullOrWhiteSpace(TokenStore.AccessToken))
                return;
            Dictionary<string, string> directNumbersByExtension = new Dictionary<string, string>(StringComparer.Ordinal);
            Dictionary<string, string> extensionNamesByNumber = new Dictionary<string, string>(StringComparer.Ordinal);
            bool anyLoaded = false;
            try
            {
                JObject phoneNumbers = await API.RcGetJsonAsync(string.Format("{0}/restapi/v1.0/account/~/phone-number?perPage=1000&usageType=DirectNumber", API.APIURL));
                if (phoneNumbers != null)
                {
                    // Any non-null reply marks the load as successful, even if it holds no usable
                    // records, which gives the result the full TTL.
                    anyLoaded = true;
                    JArray numberRecords = phoneNumbers["records"] as JArray;
                    if (numberRecords != null)
                    {
                        foreach (JObject record in numberRecords)
                        {
                            // The `false` argument makes this an exact, case-sensitive match, so a
                            // usage type that differs only in letter case is skipped.
                            if (Operators.CompareString((string)record["usageType"], "DirectNumber", false) == 0)
                            {
                                string key = (string)record["extension"]?["extensionNumber"];
                                string phoneNumber = (string)record["phoneNumber"];
                                // If two records share an extension number, the first one is kept
                                // and later ones are ignored.
                                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(phoneNumber) && !directNumbersByExtension.ContainsKey(key))
                                    directNumbersByExtension.Add(key, phoneNumber);
                            }
                        }
                    }
                }
                JObject extensions = await API.RcGetJsonAsync(string.Format("{0}/restapi/v1.0/account/~/extension?perPage=1000&status=Enabled", API.APIURL));
                if (extensions != null)
                {
                    anyLoaded = true;
                    JArray extensionRecords = extensions["records"] as JArray;
                    if (extensionRecords != null)
                    {
                        foreach (JObject record in extensionRecords)
                        {
                            string key = (string)record["extensionNumber"];
                            if (!string.IsNullOrEmpty(key))
                            {
                                string name = (string)record["name"];
                                if (string.IsNullOrEmpty(name))
                                    name = ((string)record["contact"]?["firstName"] + " " + (string)record["contact"]?["lastName"]).Trim();
                                if (!string.IsNullOrEmpty(name) && !extensionNamesByNumber.ContainsKey(key))
                                    extensionNamesByNumber.Add(key, name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The Set/ClearProjectError pair only updates the VB error state, so the exception
                // is swallowed and any partial maps built so far are still stored below.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            API.extensionDirectNumbers = directNumbersByExtension;
            API.extensionNames = extensionNamesByNumber;
            // On failure the timestamp is back-dated so the maps go stale five minutes from now.
            // For example, with a 60-minute TTL the stored time is 55 minutes ago, and the next
            // refresh happens after 5 minutes.
            API.extensionMapsLoadedUtc = anyLoaded ? DateTime.UtcNow : DateTime.UtcNow - API.ExtensionMapTtl + TimeSpan.FromMinutes(5.0);
        }

        private static async Task GetMainAccountOwner(string accessToken, string extensionId)
        {
            try
            {
                // The request is sent synchronously through RestSharp, so this method runs to
                // completion before its Task is returned.
                RestClient client = new RestClient(APIURL + "/restapi/v1.0/account/~/extension/" + extensionId);
                RestRequest request = new RestRequest(Method.GET);
                request.AddHeader("Authorization", "Bearer " + accessToken);
                request.AddHeader("Accept", "application/json");
                IRestResponse restResponse = client.Get(request);
                if (restResponse.StatusCode == HttpStatusCode.OK)
                {
                    JObject extensionInfo = JObject.Parse(restResponse.Content);
                    // The stored `accountDetails` value takes the form "First Last (email)", read
                    // from the extension's contact block.
                    string name = extensionInfo["contact"]["firstName"].ToString() + " " + extensionInfo["contact"]["lastName"].ToString();
                    string email = extensionInfo["contact"]["email"].ToString();
                    MySettingsProperty.Settings.accountDetails = name + " (" + email + ")";
                    MySettingsProperty.Settings.Save();
                }
            }
            catch (WebException ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("An error occurred while retrieving account owner details: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Clears `deviceDictionary` first, so after a failed request the dictionary stays empty
        /// instead of holding stale entries.
        /// </summary>
        private static async Task GetDevices()
        {
            API.deviceDictionary.Clear();
            try
            {
                RestClient client = new RestClient(API.APIURL + "/restapi/v1.0/account/~/extension/~/device");
                RestRequest request = new RestRequest(RestSharp.Method.GET);
                request.Parameters.Clear();
                request.AddHeader("Authorization", "Bearer " + TokenStore.AccessToken);
                request.AddParameter("Accept", "application/json");
                IRestResponse response = client.Get(request);
                // Assumes the body is a JSON object. A missing `records` key yields null, and the
                // loop is skipped.
                JArray deviceRecords = (JArray)JObject.Parse(response.Content)["records"];
                if (deviceRecords != null && deviceRecords.Count > 0)
                {
                    // The guard above ensures `Count` is at least 1, so the last index is never
                    // negative.
                    int lastIndex = checked(deviceRecords.Count - 1);
                    JObject device;
                    for (int index = 0; index <= lastIndex; index = checked(index + 1))
                    {
                        device = (JObject)deviceRecords[index];
                        API.deviceDictionary.Add((string)device["id"], (string)device["name"]);
                        // `deviceID` is set only while it is empty, so the first online device in
                        // record order wins, and an existing selection is never replaced.
                        if ((string)device["status"] == "Online" & Operators.CompareString(API.deviceID, "", false) == 0)
                            API.deviceID = device["id"].ToString();
                        device = null;
                    }
                }
            }
            catch (WebException ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns true only after the server accepts the message. Every failure path ends in false
        /// and leaves a description in `LastSmsError`. Note that `showSuccessfulMessage` controls
        /// the error dialog as well as the success dialog.
        /// </summary>
        public static async Task<bool> sendText(Contact Phone, string toNumber, string textContent = "", bool showSuccessfulMessage = true, string textDirection = "sent", List<object> attachments = null, bool savetoDb = true)
        {
            try
            {
                // The non-short-circuit `|` evaluates both sides. If there is no direct number and
                // no display-name match, nothing is sent and the method returns false with no
                // message.
                if (Operators.CompareString(MySettingsProperty.Settings.directNumber, "", false) != 0 | Module1.actapp.ActFramework.CurrentUser.DisplayName.ToLower().Contains("marlow"))
                {
                    if (Operators.CompareString(Module1.actapp.ActFramework.CurrentUser.DisplayName, "Avery Quinn", false) == 0)
                    {
                        // For one specific user, the company number is copied into `directNumber`
                        // and saved before every send.
                        MySettingsProperty.Settings.directNumber = MySettingsProperty.Settings.companyNumber;
                        MySettingsProperty.Settings.Save();
                    }
                    else if (Module1.actapp.ActFramework.CurrentUser.DisplayName.ToLower().Contains("marlow"))
                    {
                        MySettingsProperty.Settings.directNumber = "+15550100123";
                        MySettingsProperty.Settings.Save();
                    }
                    var payload = new
                    {
                        from = new { phoneNumber = MySettingsProperty.Settings.directNumber },
                        to = new[] { new { phoneNumber = toNumber } },
                        text = textContent
                    };
                    var jsonRequest = new StringContent(
                        JsonConvert.SerializeObject(payload),
                        Encoding.UTF8,
                        "application/json");
                    // Both error fields are cleared before the request so the catch block below
                    // cannot show an error left over from an earlier send.
                    LastSmsError = "";
                    LastSmsErrorCode = "";
                    var sendTextResponse = await sharedHttp.SendAsync(RcRequest(HttpMethod.Post,
                        API.APIURL + "/restapi/v1.0/account/~/extension/~/sms",
                        jsonRequest, null, false));
                    var sendTextResponseContent = await sendTextResponse.Content.ReadAsStringAsync();
                    if (sendTextResponse.IsSuccessStatusCode)
                    {
                        if (showSuccessfulMessage)
                        {
                            MessageBox.Show("Your text was successfully sent to " + toNumber + ".", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        // Sent-history is written only when history is enabled, the direction
                        // setting includes "sent", `savetoDb` is true, and the recipient is not
                        // the current user's own contact.
                        if (MySettingsProperty.Settings.textHistory & MySettingsProperty.Settings.textHistoryDirection.Contains("sent") & savetoDb && !Module1.IsUserContact(Phone))
                        {
                            // The socket-client flag is set before the history entry is created.
                            WebSocketClient.skipAttachingTextBySocket = true;
                            Module1.createTextSentHistory(Phone, textContent, toNumber);
                        }
                        return true;
                    }
                    string ignored = "";
                    // Only the error code is kept. The message part goes into a discarded local,
                    // because the user-facing text comes from `DescribeSendFailure`.
                    ParseRingCentralError(sendTextResponseContent, ref LastSmsErrorCode, ref ignored);
                    LastSmsError = DescribeSendFailure(sendTextResponseContent);
                    // This throw is caught by the catch block below. That block keeps the
                    // non-empty `LastSmsError` unchanged and only shows it if dialogs are enabled.
                    throw new Exception(LastSmsError);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                if (Operators.CompareString(LastSmsError, "", false) == 0)
                    LastSmsError = "Your message failed to send. " + ex.Message;
                if (showSuccessfulMessage)
                {
                    MessageBox.Show(LastSmsError, "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                ProjectData.ClearProjectError();
            }
            return false;
        }

        private static async Task endCall()
        {
            try
            {
                // Deletes the telephony session whose id is stored in `sessionID`.
                var endCallResponse = await sharedHttp.SendAsync(RcRequest(HttpMethod.Delete,
                    $"{APIURL}/restapi/v1.0/account/~/telephony/sessions/{sessionID}", null, null, false));
                if (!endCallResponse.IsSuccessStatusCode)
                {
                    var body = await endCallResponse.Content.ReadAsStringAsync();
                    throw new Exception($"Failed to hang up call: {body}");
                }
                else
                {
                    // The call-control buttons are disabled only after the server confirms the
                    // hang-up. On any failure, including the thrown error above, the exception is
                    // swallowed and the buttons stay enabled.
                    seldalinToolBar.endCallbtn.Enabled = false;
                    seldalinToolBar.holdResumeCall.Enabled = false;
                    seldalinToolBar.recordCallbtn.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
