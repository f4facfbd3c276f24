/*
 * Keeps one WebSocket subscription open to the telephony REST API and turns its call-session and
 * SMS notifications into toolbar state, call-widget updates and CRM history records.
 * GetWebSocketToken fetches a socket token over HTTP and stores it in settings.
 * ConnectToWebSocketAsync then opens the socket, sends the subscription request and hands control
 * to ListenForMessagesAsync, whose loop passes each complete frame to ProcessMessage. When the
 * loop ends or a connect fails, HandleReconnection waits with capped exponential backoff plus
 * jitter and starts the cycle again. Static sets and dictionaries shared across messages remember
 * answered sessions, offered history windows, logged missed calls and claimed SMS IDs, so a
 * repeated notification is acted on once.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Seldalin.CallManager.My;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
    /// <summary>
    /// Every member is static, so the socket, the retry counter and the dedup collections are one
    /// process-wide state shared by every connection cycle and every message handled.
    /// </summary>
    [StandardModule]
    internal sealed class WebSocketClient
    {
        /// <summary>
        /// The one live socket; ConnectToWebSocketAsync replaces it only when it is neither open
        /// nor connecting.
        /// </summary>
        private static ClientWebSocket clientWebSocket;

        /// <summary>
        /// Local time of the latest Answered event for any session; the Disconnected branch uses it
        /// as the start time of end-timing history.
        /// </summary>
        private static DateTime answeredTime;

        /// <summary>
        /// Consecutive reconnect count; sets the backoff exponent in HandleReconnection and
        /// throttles error logging. ListenForMessagesAsync resets it to zero only after a
        /// connection stayed up at least 30 seconds.
        /// </summary>
        private static int reconnectAttempts = 0;

        /// <summary>
        /// Source of the 0 to 2999 ms random jitter added to each reconnect delay.
        /// </summary>
        private static readonly Random wsJitter = new Random();

        /// <summary>
        /// One-shot flag: when true, the next general message-store event is dropped and the flag
        /// is cleared, whatever that event contains.
        /// </summary>
        public static bool skipAttachingTextBySocket = false;

        /// <summary>
        /// Number of the call currently shown in the toolbar and widget; empty means nothing is
        /// shown, and then every session event counts as our call.
        /// </summary>
        private static string lastShownCallNumber = "";

        /// <summary>
        /// SMS claim keys mapped to the UTC time of claiming; TryClaimSms drops entries older than
        /// ten minutes, and all access locks on this dictionary.
        /// </summary>
        private static readonly Dictionary<string, DateTime> dispatchedSmsIds = new Dictionary<string, DateTime>();

        /// <summary>
        /// Telephony session IDs that reached Answered and have not yet been cleared on disconnect;
        /// tells a hang-up after answering apart from a missed call.
        /// </summary>
        private static HashSet<string> answeredSessions = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Sessions for which start-timing history was already offered, so repeated Answered events
        /// for one session open at most one history window.
        /// </summary>
        private static HashSet<string> historyOfferedSessions = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Session IDs already logged at disconnect, with the UTC time they were claimed, so a
        /// repeated Disconnected event within MissedSessionMemory is not logged again.
        /// </summary>
        private static readonly Dictionary<string, DateTime> missedSessions = new Dictionary<string, DateTime>(StringComparer.Ordinal);

        private static readonly TimeSpan MissedSessionMemory = TimeSpan.FromMinutes(10.0);

        /// <summary>
        /// Returns true when the caller may handle the key and records the claim; returns false
        /// when the key was claimed within the last ten minutes. A null or empty key is never
        /// tracked and always returns true. Expired entries are pruned first, so for a key claimed
        /// at time t, a repeat at t+9 min returns false and a repeat at t+11 min returns true
        /// again.
        /// </summary>
        private static bool TryClaimSms(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return true;
            }

            // Pruning, lookup and insert run under one lock, so two callers using this lock cannot
            // both claim the same key.
            lock (dispatchedSmsIds)
            {
                DateTime cutoff = DateTime.UtcNow.AddMinutes(-10.0);
                // Expired keys are gathered first and removed in a second loop, because removing
                // from a Dictionary while enumerating it throws.
                List<string> expired = new List<string>();
                foreach (KeyValuePair<string, DateTime> entry in dispatchedSmsIds)
                {
                    if (DateTime.Compare(entry.Value, cutoff) < 0)
                    {
                        expired.Add(entry.Key);
                    }
                }

                foreach (string staleKey in expired)
                {
                    dispatchedSmsIds.Remove(staleKey);
                }

                if (dispatchedSmsIds.ContainsKey(key))
                {
                    return false;
                }

                dispatchedSmsIds[key] = DateTime.UtcNow;
                return true;
            }
        }

        /// <summary>
        /// Releases a claim so a later notification for the same message can be handled again;
        /// ProcessMessage calls it when GetMessageDetailsAsync reports the message should not stay
        /// claimed.
        /// </summary>
        private static void UnclaimSms(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            lock (dispatchedSmsIds)
            {
                dispatchedSmsIds.Remove(key);
            }
        }

        /// <summary>
        /// Aborts the socket without a closing handshake and clears the stored socket token and
        /// URI. The listener loop then ends and goes through HandleReconnection, which fetches a
        /// fresh token; reconnecting stops only when that request fails and the REST access token
        /// is empty.
        /// </summary>
        public static void CloseWebSocket()
        {
            try
            {
                // The null-conditional makes this a no-op when no socket was ever created.
                clientWebSocket?.Abort();
            }
            catch (Exception ex)
            {
                // Setting and then clearing the VB project error records and discards the
                // exception, so any failure of Abort is ignored.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            MySettingsProperty.Settings.WebSocketAccessToken = "";
            MySettingsProperty.Settings.WebSocketURI = "";
            MySettingsProperty.Settings.Save();
        }

        /// <summary>
        /// POSTs an empty body to the wstoken endpoint with the current REST bearer token and saves
        /// ws_access_token and uri to settings. Returns true only for a success status where both
        /// fields parse. A failure status, a network error or a missing field all reach the end of
        /// the method, which blanks both settings and returns false. A missing field fails because
        /// ToString is called on a null token.
        /// </summary>
        public static async Task<bool> GetWebSocketToken()
        {
            // Refreshes the REST token before TokenStore.AccessToken is read for the header.
            API.EnsureAccessTokenIsValid();
            string url = API.APIURL + "/restapi/oauth/wstoken";
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                try
                {
                    // A null content argument sends the POST with no body.
                    HttpResponseMessage response = await client.PostAsync(url, null);
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonResponse = await response.Content.ReadAsStringAsync();
                        JObject parsed = JObject.Parse(jsonResponse);
                        MySettingsProperty.Settings.WebSocketAccessToken = parsed["ws_access_token"].ToString();
                        MySettingsProperty.Settings.WebSocketURI = parsed["uri"].ToString();
                        MySettingsProperty.Settings.Save();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            MySettingsProperty.Settings.WebSocketAccessToken = "";
            MySettingsProperty.Settings.WebSocketURI = "";
            MySettingsProperty.Settings.Save();
            return false;
        }

        /// <summary>
        /// Runs one connection lifetime. A successful connect awaits the listener, and the listener
        /// awaits HandleReconnection, which calls back into this method, so successful cycles nest
        /// inside the first returned task. A failed connect hands the retry to a detached Task.Run
        /// and returns, which completes the task.
        /// </summary>
        public static async Task ConnectToWebSocketAsync()
        {
            // If the token request fails while still signed in, another attempt is scheduled with
            // the same backoff.
            if (await GetWebSocketToken())
            {
                // An open or connecting socket already belongs to a running cycle, so this call
                // leaves it alone; the token just fetched is still saved in settings.
                if (clientWebSocket != null)
                {
                    if (clientWebSocket.State == WebSocketState.Open || clientWebSocket.State == WebSocketState.Connecting)
                    {
                        return;
                    }

                    // A closed or aborted socket is disposed and replaced with a new one, because
                    // a ClientWebSocket instance cannot connect twice.
                    clientWebSocket.Dispose();
                    clientWebSocket = null;
                }

                string uri = MySettingsProperty.Settings.WebSocketURI;
                string accessToken = MySettingsProperty.Settings.WebSocketAccessToken;
                // Guards against a token response that held empty strings; returning here
                // schedules no retry.
                if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(accessToken))
                {
                    return;
                }

                clientWebSocket = new ClientWebSocket();
                // The socket token goes in the Authorization header of the HTTP upgrade request.
                clientWebSocket.Options.SetRequestHeader("Authorization", "Bearer " + accessToken);
                try
                {
                    await clientWebSocket.ConnectAsync(new Uri(uri), CancellationToken.None);
                    // The subscription is sent right after connecting and before listening, so the
                    // notifications it requests arrive in the listener loop.
                    await SendMessageAsync(GetSubscriptionMessage());
                    await ListenForMessagesAsync();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // With the counter at 0, 10, 20 and so on, the message reads attempt 1, 11,
                    // 21, so a long outage writes one log entry per ten attempts.
                    if (reconnectAttempts == 0 || reconnectAttempts % 10 == 0)
                    {
                        ErrorLog.LogError($"RingCentral live connection is down, attempt {checked(reconnectAttempts + 1)}", ex);
                    }

                    // The retry is not awaited, so this method returns at once while the backoff
                    // runs in the background.
                    Task.Run(() => HandleReconnection());
                    ProjectData.ClearProjectError();
                }
            }
            else if ((TokenStore.AccessToken ?? "") != "")
            {
                // An empty access token schedules nothing, and the reconnect chain ends here.
                Task.Run(() => HandleReconnection());
            }
        }

        /// <summary>
        /// Sends the whole string as one final UTF-8 text frame; when the socket is missing or not
        /// open, the message is dropped without error.
        /// </summary>
        public static async Task SendMessageAsync(string message)
        {
            if (clientWebSocket != null && clientWebSocket.State == WebSocketState.Open)
            {
                byte[] messageBytes = Encoding.UTF8.GetBytes(message);
                await clientWebSocket.SendAsync(new ArraySegment<byte>(messageBytes), WebSocketMessageType.Text, true, CancellationToken.None);
            }
        }

        /// <summary>
        /// Sends a one-element JSON array holding a Heartbeat message with a fresh GUID messageId.
        /// Any failure is discarded, so a heartbeat on a broken socket raises nothing.
        /// </summary>
        public static async Task SendHeartbeatAsync()
        {
            try
            {
                var messages = new List<object>
                {
                    new { type = "Heartbeat", messageId = Guid.NewGuid().ToString() }
                };
                await SendMessageAsync(JsonConvert.SerializeObject(messages));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads frames into a 4096-byte buffer and appends each fragment until EndOfMessage, so a
        /// message longer than the buffer, such as 10,000 bytes, arrives as three reads joined into
        /// one string. After the loop exits for any reason it always reconnects.
        /// </summary>
        public static async Task ListenForMessagesAsync()
        {
            byte[] buffer = new byte[4096];
            // Start time of this connection, used for the 30-second backoff reset below.
            DateTime connectedAt = DateTime.UtcNow;
            while (clientWebSocket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result;
                try
                {
                    StringBuilder receivedMessage = new StringBuilder();
                    do
                    {
                        result = await clientWebSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        receivedMessage.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                    }
                    while (!result.EndOfMessage);

                    // A close frame ends the loop; its payload is not processed.
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }

                    // Processing is awaited, so messages are handled one at a time in arrival
                    // order and the next receive waits until the current message is done.
                    await ProcessMessage(receivedMessage.ToString());
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                    // Any receive failure leaves the loop instead of retrying on the same socket,
                    // since a faulted socket cannot be read again.
                    break;
                }
            }

            // Only a connection that lasted at least 30 seconds resets the backoff. A socket that
            // drops after 5 seconds keeps the counter, so the next delay still grows.
            if ((DateTime.UtcNow - connectedAt).TotalSeconds >= 30.0)
            {
                reconnectAttempts = 0;
            }

            // Reached after a server close, a receive error or an Abort, so every ended connection
            // schedules another attempt.
            await HandleReconnection();
        }

        /// <summary>
        /// Same expiring-claim pattern as TryClaimSms, but without a lock and with a
        /// MissedSessionMemory window. Returns false when the session was claimed within the last
        /// ten minutes; otherwise it stamps the session with the current UTC time and returns true.
        /// </summary>
        private static bool ClaimMissedCall(string sessionId)
        {
            DateTime cutoff = DateTime.UtcNow - MissedSessionMemory;
            List<string> expired = new List<string>();
            foreach (KeyValuePair<string, DateTime> entry in missedSessions)
            {
                if (DateTime.Compare(entry.Value, cutoff) < 0)
                {
                    expired.Add(entry.Key);
                }
            }

            foreach (string staleKey in expired)
            {
                missedSessions.Remove(staleKey);
            }

            if (missedSessions.ContainsKey(sessionId))
            {
                return false;
            }

            missedSessions[sessionId] = DateTime.UtcNow;
            return true;
        }

        /// <summary>
        /// Maps a disconnect reason, ignoring case, to the outcome passed to automatic history:
        /// CallerDropped gives Missed and Voicemail gives Voicemail. Any other reason, including
        /// null, gives an empty string, which the Disconnected branch treats as an unanswered call
        /// not worth logging.
        /// </summary>
        private static string MissedCallOutcome(string disconnectReason)
        {
            if (string.Equals(disconnectReason, "CallerDropped", StringComparison.OrdinalIgnoreCase))
            {
                return "Missed";
            }

            if (string.Equals(disconnectReason, "Voicemail", StringComparison.OrdinalIgnoreCase))
            {
                return "Voicemail";
            }

            return "";
        }

        /// <summary>
        /// Builds a two-element JSON array. The first element is the request envelope: a
        /// ClientRequest with a fresh messageId that POSTs to the subscription path. The second is
        /// the body: three event filters with WebSocket delivery. The filters match the three
        /// branches of ProcessMessage, which handle telephony sessions, instant SMS and general
        /// message-store changes.
        /// </summary>
        public static string GetSubscriptionMessage()
        {
            var subscriptionMessages = new List<object>
            {
                new
                {
                    type = "ClientRequest",
                    messageId = Guid.NewGuid().ToString(),
                    method = "POST",
                    path = "/restapi/v1.0/subscription/"
                },
                new
                {
                    eventFilters = new string[]
                    {
                        "/restapi/v1.0/account/~/extension/~/telephony/sessions",
                        "/restapi/v1.0/account/~/extension/~/message-store?type=SMS",
                        "/restapi/v1.0/account/~/extension/~/message-store/instant?type=SMS"
                    },
                    deliveryMode = new
                    {
                        transportType = "WebSocket"
                    }
                }
            };

            return JsonConvert.SerializeObject(subscriptionMessages);
        }

        /// <summary>
        /// Returns true when a "recordings" array holds an element with active true, or a single
        /// "recording" object has active true. An array element that is not an object, or an active
        /// value that cannot convert to bool, throws inside the try and yields false.
        /// </summary>
        private static bool IsActivelyRecording(JObject callDetails)
        {
            try
            {
                if (callDetails["recordings"] is JArray recordings)
                {
                    foreach (JObject recording in recordings)
                    {
                        JToken activeToken = recording["active"];
                        if (activeToken != null && activeToken.ToObject<bool>())
                        {
                            return true;
                        }
                    }
                }

                if (callDetails["recording"] is JObject recordingObj)
                {
                    JToken activeToken = recordingObj["active"];
                    if (activeToken != null && activeToken.ToObject<bool>())
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }

            return false;
        }

        /// <summary>
        /// Clears the API session and party IDs on the calling thread right away. It then marshals
        /// the toolbar reset through Module1.actapp.Invoke: gray placeholder text, dial box
        /// enabled, call buttons disabled, and the hold button back to its hold image with an empty
        /// Tag.
        /// </summary>
        public static void CleanupUIAfterCall()
        {
            API.sessionID = "";
            API.partyID = "";
            Module1.actapp.Invoke(new Action(() =>
                {
                    try
                    {
                        seldalinToolBar.dialBox.Text = "Dial a number...";
                        seldalinToolBar.dialBox.ForeColor = Color.Gray;
                        seldalinToolBar.dialBox.Enabled = true;
                        seldalinToolBar.endCallbtn.Enabled = false;
                        seldalinToolBar.holdResumeCall.Enabled = false;
                        seldalinToolBar.recordCallbtn.Enabled = false;
                        seldalinToolBar.holdResumeCall.Image = My.Resources.Resources.holdCall;
                        seldalinToolBar.holdResumeCall.Tag = "";
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }));
        }

        /// <summary>
        /// Builds a "direction: label" header. For extensions the label is callerName, or the raw
        /// number when the name is empty; otherwise it is the formatted number. It then searches
        /// matchNumber in each phone field, and a field counts only when it returns exactly one
        /// contact. The name replaces the label only when exactly one field matched. For example,
        /// one hit in two fields gives matchCount 2, so the header keeps the number.
        /// </summary>
        public static void UpdateUIToolbar(string phoneNumber, bool clearLoadedCall, string callerName = "", bool isExtension = false, string lookupNumber = null)
        {
            try
            {
                string headerText;
                headerText = (isExtension
                    ? API.calldirection + ": " + (string.IsNullOrEmpty(callerName) ? phoneNumber : callerName)
                    : API.calldirection + ": " + API.FormatPhoneNumberNicely(phoneNumber));
                // An extension call passes its resolved direct number as lookupNumber, so contacts
                // are matched on that while the header and Tag keep the dialed value.
                string matchNumber = lookupNumber ?? phoneNumber;
                if (Module1.IsLookupablePhone(matchNumber))
                {
                    string matchedName = "";
                    int matchCount = 0;
                    foreach (ContactFieldDescriptor field in Module1.phoneFields)
                    {
                        try
                        {
                            // Removes "+1" from the number before the equality lookup, so a
                            // +1-prefixed number can match a stored number without the prefix.
                            ContactList contacts = Module1.actapp.ActFramework.Lookups
                                .LookupContactsReplace(matchNumber.Replace("+1", ""), OperatorEnum.Equal, field, true, true)
                                .GetContacts();
                            if (contacts.Count == 1)
                            {
                                matchedName = contacts[0].FullName;
                                matchCount = checked(matchCount + 1);
                            }
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                    }

                    if (!string.IsNullOrEmpty(matchedName) && matchCount == 1)
                    {
                        headerText = API.calldirection + ": " + matchedName;
                    }
                }

                // Toolbar controls are changed on the UI thread. Tag holds the raw number and the
                // dial box is disabled while a call is shown.
                Module1.actapp.Invoke(new Action(() =>
                    {
                        seldalinToolBar.dialBox.Text = headerText;
                        seldalinToolBar.dialBox.Tag = phoneNumber;
                        seldalinToolBar.dialBox.Enabled = false;
                        seldalinToolBar.endCallbtn.Enabled = true;
                        seldalinToolBar.recordCallbtn.Enabled = true;
                        seldalinToolBar.holdResumeCall.Enabled = true;
                        seldalinToolBar.callbtn.Enabled = false;
                    }));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Tests, ignoring case, whether the callHistoryDirection setting contains the direction. A
        /// setting of "Inbound/Outbound" contains both "inbound" and "outbound", so both pass,
        /// while a setting of "inbound" rejects "Outbound". The non-short-circuit | evaluates both
        /// tests.
        /// </summary>
        public static bool ShouldRecordCall(string direction)
        {
            string historyDirection = MySettingsProperty.Settings.callHistoryDirection.ToLower();
            return historyDirection.Contains(direction.ToLower()) | (Operators.CompareString(historyDirection, "inbound/outbound", false) == 0);
        }

        /// <summary>
        /// Does nothing unless manualHistory is on. It collects contact and company IDs for the
        /// call, then asks Module1.createCallHistory on the UI thread to build the history entry
        /// with the given timing, times, session and recording IDs. Any failure is discarded.
        /// </summary>
        public static async Task RecordCallHistory(string phoneNumber, string direction, string timing, DateTime starttime, DateTime endtime, string sessionId = "", string recordingId = "")
        {
            try
            {
                var ctx = new
                {
                    phoneNumber,
                    direction,
                    timing,
                    starttime,
                    endtime,
                    sessionId,
                    recordingId
                };
                if (MySettingsProperty.Settings.manualHistory)
                {
                    List<Guid> contactIds = new List<Guid>();
                    List<Guid> companyIds = new List<Guid>();
                    Module1.DialedFromRecord dialedFrom = null;
                    // Only outbound calls look up the record the call was dialed from; inbound
                    // calls always go to the phone-field search.
                    if (string.Equals(ctx.direction, "outbound", StringComparison.OrdinalIgnoreCase))
                    {
                        dialedFrom = Module1.TakeDialedFromRecord(ctx.phoneNumber);
                    }

                    string lookupNumber = ctx.phoneNumber;
                    if (Module1.LooksLikeExtension(lookupNumber))
                    {
                        // An extension is resolved to its direct number only for the contact
                        // search; the history still receives the original number.
                        lookupNumber = await API.ResolveExtensionDirectNumberAsync(lookupNumber);
                    }

                    // A dialed-from record takes precedence and skips the phone search. If both of
                    // its IDs are empty, the history receives empty ID arrays.
                    if (dialedFrom != null)
                    {
                        if (dialedFrom.ContactId != Guid.Empty)
                        {
                            contactIds.Add(dialedFrom.ContactId);
                        }

                        if (dialedFrom.CompanyId != Guid.Empty)
                        {
                            companyIds.Add(dialedFrom.CompanyId);
                        }
                    }
                    else if (Module1.IsLookupablePhone(lookupNumber))
                    {
                        // Unlike the toolbar lookup, this keeps every contact found in every phone
                        // field, together with each contact's company, each ID added once.
                        foreach (ContactFieldDescriptor field in Module1.phoneFields)
                        {
                            try
                            {
                                ContactList contacts = Module1.actapp.ActFramework.Lookups
                                    .LookupContactsReplace(lookupNumber.Replace("+1", ""), OperatorEnum.Equal, field, true, true)
                                    .GetContacts();
                                if (contacts.Count > 0)
                                {
                                    foreach (Contact contact in contacts)
                                    {
                                        if (!contactIds.Contains(contact.ID))
                                        {
                                            contactIds.Add(contact.ID);
                                        }

                                        // The company ID is read in its own try, so a failure
                                        // there keeps the contact that was already added.
                                        try
                                        {
                                            if (!companyIds.Contains(contact.CompanyID))
                                            {
                                                companyIds.Add(contact.CompanyID);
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
                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                ProjectData.ClearProjectError();
                            }
                        }
                    }

                    Module1.actapp.Invoke(new Action(() =>
                    {
                        // Runs on the UI thread with the collected IDs; the arrays may be empty
                        // when nothing matched.
                        Module1.createCallHistory(Module1.actapp.ActFramework.Contacts.GetContactsByID(null, contactIds.ToArray()), Module1.actapp.ActFramework.Companies.GetCompaniesByID(null, companyIds.ToArray()), ctx.direction, ctx.timing, ctx.starttime, ctx.endtime, null, "", ctx.sessionId, ctx.recordingId, ctx.phoneNumber, ctx.phoneNumber);
                    }));
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Each message is a JSON array whose first element is a header and whose second holds the
        /// event. The event path picks one of three branches: telephony sessions, instant SMS, or
        /// other message-store changes. Exceptions anywhere are swallowed, so one malformed message
        /// cannot end the listener loop.
        /// </summary>
        public static async Task ProcessMessage(string message)
        {
            try
            {
                JArray tokens = JArray.Parse(message);
                // An array with only a header carries no event body.
                if (tokens.Count <= 1)
                {
                    return;
                }

                // ConnectionDetails headers describe the connection itself and carry no event to
                // act on.
                if (Operators.CompareString(tokens[0]?["type"]?.ToString(), "ConnectionDetails", false) == 0)
                {
                    return;
                }

                string eventValue = tokens[1]["event"].ToString();
                if (eventValue.Contains("/telephony/sessions"))
                {
                    JObject body = (JObject)tokens[1]["body"];
                    // Two IDs are read from the body: sessionId stays local and goes to
                    // LogCallFromSessionAsync, while telephonySessionId becomes API.sessionID,
                    // which keys the answered, offered and missed session sets.
                    string sessionId = body?["sessionId"]?.ToString();
                    JArray parties = (JArray)body["parties"];
                    if (parties == null || parties.Count <= 0)
                    {
                        return;
                    }

                    // The first party is kept as a fallback source of numbers and is also where
                    // recording state and recording IDs are read.
                    JObject partyObj = (JObject)parties[0];
                    string partyFromNumber = partyObj["from"]?["phoneNumber"]?.ToString();
                    string partyToNumber = partyObj["to"]?["phoneNumber"]?.ToString();
                    API.sessionID = body?["telephonySessionId"].ToString();
                    JObject partyFor = partyObj;
                    // Picks the first party that has a status code other than Disconnected; if
                    // every party is disconnected, the first party stays selected.
                    foreach (JObject party in parties)
                    {
                        string partyCode = party["status"]?["code"]?.ToString();
                        if (!string.IsNullOrEmpty(partyCode) && Operators.CompareString(partyCode, "Disconnected", false) != 0)
                        {
                            partyFor = party;
                            break;
                        }
                    }

                    // A party carrying our own extension ID overrides that choice. With parties A
                    // Answered and B ours Disconnected, B wins, so the event is handled as
                    // Disconnected.
                    string ownExtensionId = await API.GetOwnExtensionIdAsync();
                    if (!string.IsNullOrEmpty(ownExtensionId))
                    {
                        foreach (JObject party in parties)
                        {
                            if (string.Equals(party["extensionId"]?.ToString(), ownExtensionId, StringComparison.Ordinal))
                            {
                                partyFor = party;
                                break;
                            }
                        }
                    }

                    string partyStatus = partyFor["status"]?["code"]?.ToString() ?? "";
                    string disconnectReasonLocal = partyFor["status"]?["reason"]?.ToString() ?? "";
                    JToken missedCallToken = partyFor["missedCall"];
                    bool missedCallFlag = missedCallToken != null && missedCallToken.ToObject<bool>();

                    string callFromNumber = partyFor["from"]?["phoneNumber"]?.ToString();
                    string callToNumber = partyFor["to"]?["phoneNumber"]?.ToString();
                    // Direction comes from which leg carries an extensionId. If only "to" has one,
                    // the call is Inbound and the number comes from "from"; if only "from" has
                    // one, it is Outbound. If both or neither do, the party's direction field
                    // decides, and any value other than Outbound counts as Inbound.
                    bool onFromLeg = !string.IsNullOrEmpty(partyFor["from"]?["extensionId"]?.ToString());
                    bool onToLeg = !string.IsNullOrEmpty(partyFor["to"]?["extensionId"]?.ToString());
                    if (!onFromLeg && onToLeg)
                    {
                        API.calldirection = "Inbound";
                        API.currentCallPhoneNumber = callFromNumber;
                    }
                    else if (onFromLeg && !onToLeg)
                    {
                        API.calldirection = "Outbound";
                        API.currentCallPhoneNumber = callToNumber;
                    }
                    else
                    {
                        API.calldirection = (string.Equals(partyFor["direction"]?.ToString(), "Outbound", StringComparison.OrdinalIgnoreCase) ? "Outbound" : "Inbound");
                        API.currentCallPhoneNumber = ((Operators.CompareString(API.calldirection, "Inbound", false) == 0) ? callFromNumber : callToNumber);
                    }

                    // When the chosen party lacks the number, the first party's from or to number
                    // is used instead.
                    if (string.IsNullOrEmpty(API.currentCallPhoneNumber))
                    {
                        API.currentCallPhoneNumber = ((Operators.CompareString(API.calldirection, "Inbound", false) == 0) ? partyFromNumber : partyToNumber);
                    }

                    // The other side is the caller on inbound calls and the callee on outbound
                    // calls; its name and extensionId feed the display.
                    JToken otherSide = (Operators.CompareString(API.calldirection, "Inbound", false) == 0) ? partyFor["from"] : partyFor["to"];
                    string callerDisplayName = otherSide != null ? otherSide["name"]?.ToString() : null;
                    string otherSideExtensionId = otherSide != null ? otherSide["extensionId"]?.ToString() : null;
                    bool queriedNumberIsExtension = !string.IsNullOrEmpty(otherSideExtensionId);
                    // A number shaped like an extension is treated as one even when the other side
                    // carries no extensionId.
                    if (!queriedNumberIsExtension && Module1.LooksLikeExtension(API.currentCallPhoneNumber))
                    {
                        queriedNumberIsExtension = true;
                    }

                    string lookupNumber = API.currentCallPhoneNumber;
                    // For extensions, the contact lookup uses the direct number, and a missing
                    // display name is filled from the extension directory.
                    if (queriedNumberIsExtension)
                    {
                        lookupNumber = await API.ResolveExtensionDirectNumberAsync(API.currentCallPhoneNumber);
                        if (string.IsNullOrEmpty(callerDisplayName))
                        {
                            callerDisplayName = await API.ResolveExtensionNameAsync(API.currentCallPhoneNumber);
                        }
                    }

                    try
                    {
                        List<(string, string)> partyRows = await API.GetSessionParties(API.sessionID);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }

                    try
                    {
                        // The recording indicator is taken from the first party, not from the
                        // party chosen above.
                        CallWidget.SetRecording(IsActivelyRecording(partyObj));
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }

                    // isTransferCall is true when any party's reason is a transfer; isTransferEnd
                    // below looks only at the chosen party's reason.
                    bool isTransferCall = false;
                    foreach (JObject party in parties)
                    {
                        string tStatus = party["status"]?["reason"]?.ToString();
                        if (string.Equals(tStatus, "AttendedTransfer", StringComparison.OrdinalIgnoreCase) || string.Equals(tStatus, "BlindTransfer", StringComparison.OrdinalIgnoreCase))
                        {
                            isTransferCall = true;
                            break;
                        }
                    }

                    bool isTransferEnd = string.Equals(disconnectReasonLocal, "AttendedTransfer", StringComparison.OrdinalIgnoreCase) || string.Equals(disconnectReasonLocal, "BlindTransfer", StringComparison.OrdinalIgnoreCase);
                    // isOurCall is false when a different call is already shown, so that call's
                    // Disconnected or unlisted events are ignored and do not clear the screen.
                    bool isOurCall = string.IsNullOrEmpty(lastShownCallNumber) || Operators.CompareString(API.currentCallPhoneNumber, lastShownCallNumber, false) == 0;
                    // An inbound Voicemail status ends the shown call here, before the switch.
                    // During a transfer or for another call, it falls through to the switch, where
                    // Voicemail reaches the default branch.
                    if (string.Equals(partyStatus, "Voicemail", StringComparison.OrdinalIgnoreCase) && Operators.CompareString(API.calldirection, "Inbound", false) == 0)
                    {
                        if (isOurCall && !isTransferCall)
                        {
                            lastShownCallNumber = "";
                            CleanupUIAfterCall();
                            CallWidget.SetEnded();
                            return;
                        }
                    }

                    switch (partyStatus)
                    {
                        // Ringing states show the call in the toolbar and widget and remember its
                        // number. For inbound calls from a non-extension with goToCaller on, they
                        // also navigate to the caller's record.
                        case "Setup":
                        case "Proceeding":
                            UpdateUIToolbar(API.currentCallPhoneNumber, false, callerDisplayName, queriedNumberIsExtension, lookupNumber);
                            CallWidget.ShowCall(API.calldirection, API.currentCallPhoneNumber, callerDisplayName, queriedNumberIsExtension, lookupNumber);
                            lastShownCallNumber = API.currentCallPhoneNumber;
                            if ((Operators.CompareString(API.calldirection, "Inbound", false) == 0) && MySettingsProperty.Settings.goToCaller && !queriedNumberIsExtension)
                            {
                                ActSdkHistoryWriter.LookupAndNavigateToCaller(API.currentCallPhoneNumber);
                            }

                            break;
                        case "Answered":
                            {
                                // The widget is refreshed on every Answered event, but the toolbar
                                // lookup and navigation run again only when the number differs
                                // from the one shown, so repeated Answered events do not repeat
                                // them.
                                if (!string.IsNullOrEmpty(API.currentCallPhoneNumber))
                                {
                                    bool numberChanged = Operators.CompareString(API.currentCallPhoneNumber, lastShownCallNumber, false) != 0;
                                    CallWidget.UpdateCaller(API.calldirection, API.currentCallPhoneNumber, callerDisplayName, queriedNumberIsExtension, lookupNumber);
                                    lastShownCallNumber = API.currentCallPhoneNumber;
                                    if (numberChanged)
                                    {
                                        UpdateUIToolbar(API.currentCallPhoneNumber, false, callerDisplayName, queriedNumberIsExtension, lookupNumber);

                                        if ((Operators.CompareString(API.calldirection, "Inbound", false) == 0) && MySettingsProperty.Settings.goToCaller && !queriedNumberIsExtension)
                                        {
                                            ActSdkHistoryWriter.LookupAndNavigateToCaller(API.currentCallPhoneNumber);
                                        }
                                    }
                                }

                                // Marks the session as answered and stamps the answer time. The
                                // check below offers start-timing history once per session, only
                                // when no history window for the session is open or can be
                                // adopted.
                                answeredSessions.Add(API.sessionID);
                                answeredTime = DateTime.Now;
                                CallWidget.SetAnswered();
                                if (MySettingsProperty.Settings.manualHistory && ShouldRecordCall(API.calldirection) && Operators.CompareString(MySettingsProperty.Settings.callHistoryTiming, "start", false) == 0 && !historyOfferedSessions.Contains(API.sessionID) && Module1.FindOrAdoptHistoryWindow(API.sessionID, API.currentCallPhoneNumber) == null)
                                {
                                    historyOfferedSessions.Add(API.sessionID);
                                    // The start-timing entry gets a provisional end time 15
                                    // minutes after now.
                                    await RecordCallHistory(API.currentCallPhoneNumber, API.calldirection, "start", DateTime.Now, DateAndTime.DateAdd(DateInterval.Minute, 15, DateTime.Now), API.sessionID);
                                }

                                // Answered also follows a resume from hold, so the hold button
                                // goes back to its hold image.
                                Module1.actapp.Invoke(new Action(() =>
                                {
                                    try
                                    {
                                        seldalinToolBar.holdResumeCall.Image = My.Resources.Resources.holdCall;
                                    }
                                    catch (Exception ex)
                                    {
                                        ProjectData.SetProjectError(ex);
                                        ProjectData.ClearProjectError();
                                    }
                                }));
                                break;
                            }
                        // Hold switches the widget to held and changes the button to its resume
                        // image.
                        case "Hold":
                            CallWidget.SetHold(true);
                            Module1.actapp.Invoke(new Action(() =>
                            {
                                try
                                {
                                    seldalinToolBar.holdResumeCall.Image = My.Resources.Resources.resumeCall;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }
                            }));
                            break;
                        // A party that ended through a transfer clears all session state and the
                        // UI unconditionally. Otherwise an ongoing transfer or another call's
                        // session is ignored.
                        case "Disconnected":
                            {
                                if (isTransferEnd)
                                {
                                    lastShownCallNumber = "";
                                    answeredSessions.Remove(API.sessionID);
                                    historyOfferedSessions.Remove(API.sessionID);
                                    CleanupUIAfterCall();
                                    CallWidget.SetEnded();
                                    return;
                                }

                                if (isTransferCall || !isOurCall)
                                {
                                    return;
                                }

                                // The session ID is read before CleanupUIAfterCall, because that
                                // call blanks API.sessionID. API.calldirection and
                                // API.currentCallPhoneNumber are not cleared there and stay
                                // readable below.
                                string endedSessionId = API.sessionID;
                                lastShownCallNumber = "";
                                CleanupUIAfterCall();
                                CallWidget.SetEnded();
                                // For an answered call, a missed flag or a Voicemail or
                                // CallerDropped reason forgets the session and logs nothing. Any
                                // other answered call is claimed, so a later duplicate
                                // Disconnected, no longer in answeredSessions, is stopped by the
                                // claim. For an unanswered call, only a reason that
                                // MissedCallOutcome maps is logged, and only once in ten minutes.
                                bool wasAnswered = answeredSessions.Contains(endedSessionId);
                                string missedOutcome = "";
                                if (wasAnswered)
                                {
                                    if (missedCallFlag || Operators.CompareString(disconnectReasonLocal, "Voicemail", false) == 0 || Operators.CompareString(disconnectReasonLocal, "CallerDropped", false) == 0)
                                    {
                                        answeredSessions.Remove(endedSessionId);
                                        historyOfferedSessions.Remove(endedSessionId);
                                        return;
                                    }

                                    ClaimMissedCall(endedSessionId);
                                }
                                else
                                {
                                    missedOutcome = MissedCallOutcome(disconnectReasonLocal);
                                    if (Operators.CompareString(missedOutcome, "", false) == 0)
                                    {
                                        return;
                                    }

                                    if (!ClaimMissedCall(endedSessionId))
                                    {
                                        return;
                                    }
                                }

                                answeredSessions.Remove(endedSessionId);
                                historyOfferedSessions.Remove(endedSessionId);
                                // Direction, number and outcome are copied into locals before
                                // Task.Run, because the next message can overwrite the API fields.
                                // Logging runs detached, errors go to the error log, and the break
                                // skips the manual path.
                                if (MySettingsProperty.Settings.automaticHistory)
                                {
                                    string historyDirection = API.calldirection;
                                    string historyNumber = API.currentCallPhoneNumber;
                                    string historyOutcome = missedOutcome;
                                    Task.Run(async () =>
                                    {
                                        try
                                        {
                                            await API.LogCallFromSessionAsync(sessionId, endedSessionId, historyDirection, historyNumber, historyOutcome);
                                        }
                                        catch (Exception ex)
                                        {
                                            ProjectData.SetProjectError(ex);
                                            ErrorLog.LogError("Automatic call history failed", ex);
                                            ProjectData.ClearProjectError();
                                        }
                                    });
                                    break;
                                }

                                // Manual history at disconnect applies only to calls that were
                                // answered.
                                if (!MySettingsProperty.Settings.manualHistory || !wasAnswered)
                                {
                                    break;
                                }

                                // The recording ID comes from the first element of the first
                                // party's recordings array, or stays empty.
                                string recordingId = "";
                                if (partyObj["recordings"] != null && partyObj["recordings"].HasValues)
                                {
                                    recordingId = partyObj["recordings"][0]?["id"]?.ToString();
                                }

                                answeredSessions.Remove(endedSessionId);
                                historyOfferedSessions.Remove(endedSessionId);
                                string endedNumber = API.currentCallPhoneNumber;
                                // The start time is answeredTime, the latest Answered stamp across
                                // all sessions.
                                DateTime callStart = answeredTime;
                                DateTime callEnd = DateTime.Now;
                                // End timing writes the history now with the answer-to-hangup
                                // times and the recording ID.
                                if (ShouldRecordCall(API.calldirection) && Operators.CompareString(MySettingsProperty.Settings.callHistoryTiming, "end", false) == 0)
                                {
                                    await RecordCallHistory(endedNumber, API.calldirection, "end", callStart, callEnd, endedSessionId, recordingId);
                                }

                                // Start timing already opened a window at answer time; that window
                                // is told the call ended and given the recording ID.
                                if (Operators.CompareString(MySettingsProperty.Settings.callHistoryTiming, "start", false) == 0)
                                {
                                    historyWindow openHistory = Module1.FindOrAdoptHistoryWindow(endedSessionId, endedNumber);
                                    if (openHistory != null)
                                    {
                                        openHistory.OnCallEnded(recordingId);
                                    }
                                }

                                break;
                            }
                        // Any other status, including a Voicemail that fell through, clears the
                        // toolbar unless it is a transfer or another call. The widget is not ended
                        // and lastShownCallNumber is kept.
                        default:
                            if (isTransferEnd)
                            {
                                lastShownCallNumber = "";
                                answeredSessions.Remove(API.sessionID);
                                historyOfferedSessions.Remove(API.sessionID);
                                CleanupUIAfterCall();
                                CallWidget.SetEnded();
                                return;
                            }

                            if (isTransferCall || !isOurCall)
                            {
                                return;
                            }

                            CleanupUIAfterCall();
                            break;
                    }
                }
                else if (eventValue.Contains("/message-store/instant"))
                {
                    // Instant events are received SMS. The claim key is "in:" plus the message ID,
                    // or the sender number and subject when the ID is missing, so repeats are
                    // logged once.
                    JObject body = (JObject)tokens[1]["body"];
                    string fromNumber = body["from"]["phoneNumber"]?.ToString();
                    string subject = body["subject"]?.ToString();
                    if (!TryClaimSms("in:" + (body["id"]?.ToString() ?? (fromNumber + "|" + subject))))
                    {
                        return;
                    }

                    // Received history is created only with textHistory on and the direction
                    // setting containing "received".
                    if (MySettingsProperty.Settings.textHistory && MySettingsProperty.Settings.textHistoryDirection.Contains("received"))
                    {
                        await ActHistoryService.CreateHistoryAsync(new HistoryRequest
                        {
                            PhoneNumber = fromNumber,
                            HistoryTypeName = "SMS Received",
                            Subject = "From: " + API.FormatPhoneNumberNicely(fromNumber),
                            Details = subject,
                            StartTimeUtc = DateTime.UtcNow,
                            EndTimeUtc = DateTime.UtcNow
                        });
                    }
                }
                else
                {
                    // Checked after the instant branch, because the instant path also contains
                    // "/message-store". Events matching neither are ignored.
                    if (!eventValue.Contains("/message-store"))
                    {
                        return;
                    }

                    // The skip flag consumes one event, even one without new message IDs.
                    if (skipAttachingTextBySocket)
                    {
                        skipAttachingTextBySocket = false;
                        return;
                    }

                    JObject body = (JObject)tokens[1]["body"];
                    JToken tokenChanges = body?["changes"];
                    if (tokenChanges is null)
                    {
                        return;
                    }

                    // Each new message ID is claimed as "store:" plus the ID before its details
                    // are fetched. A false result releases the claim, so a later event can try
                    // that message again.
                    foreach (JToken change in tokenChanges)
                    {
                        JToken tokenNewMessageIds = change["newMessageIds"];
                        if (tokenNewMessageIds is null)
                        {
                            continue;
                        }

                        foreach (JToken newMessageId in tokenNewMessageIds)
                        {
                            string claimKey = "store:" + newMessageId.ToString();
                            if (!TryClaimSms(claimKey))
                            {
                                continue;
                            }

                            // The ID token is cast to long to build the message-store path.
                            if (!await GetMessageDetailsAsync((long)newMessageId))
                            {
                                UnclaimSms(claimKey);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Fetches one message and writes SMS Sent history for Outbound messages when settings
        /// allow. The result decides whether ProcessMessage keeps the claim: true keeps it, false
        /// releases it. Inbound messages, a 404, or a body containing the code CMN-102 return
        /// false. Any other failure status returns true, so that message is not fetched again.
        /// </summary>
        public static async Task<bool> GetMessageDetailsAsync(long messageId)
        {
            string address = string.Format("/restapi/v1.0/account/~/extension/~/message-store/{0}", messageId);
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                HttpResponseMessage response = await client.GetAsync(API.APIURL + address);
                string jsonResponse = await response.Content.ReadAsStringAsync();
                if (response.IsSuccessStatusCode)
                {
                    JObject jObject = JObject.Parse(jsonResponse);
                    string direction = (string)jObject["direction"];
                    // All recipients are joined with ", ", so a message to two numbers makes one
                    // history entry with both numbers in PhoneNumber and the subject.
                    string toNumber = string.Join(", ", Enumerable.Select(jObject["to"], (JToken t) => t["phoneNumber"]?.ToString()));
                    string subject = jObject["subject"]?.ToString();
                    if (MySettingsProperty.Settings.textHistory && MySettingsProperty.Settings.textHistoryDirection.Contains("sent") && string.Equals(direction, "Outbound", StringComparison.Ordinal))
                    {
                        await ActHistoryService.CreateHistoryAsync(new HistoryRequest
                        {
                            PhoneNumber = toNumber,
                            HistoryTypeName = "SMS Sent",
                            Subject = "To: " + API.FormatPhoneNumberNicely(toNumber),
                            Details = subject,
                            StartTimeUtc = DateTime.UtcNow,
                            EndTimeUtc = DateTime.UtcNow
                        });
                    }

                    // Messages that are not Inbound keep their claim; received ones are logged
                    // only by the instant branch under "in:" keys.
                    return !string.Equals(direction, "Inbound", StringComparison.OrdinalIgnoreCase);
                }

                if (response.StatusCode == HttpStatusCode.NotFound || (jsonResponse != null && jsonResponse.Contains("CMN-102")))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Waits min(5000 × 2^min(attempts, 6), 60000) ms plus 0 to 2999 ms of jitter. Attempts 0,
        /// 1, 2 and 3 give 5, 10, 20 and 40 seconds; from 4 on the product reaches 80 seconds or
        /// more and is capped at 60. The counter is raised before reconnecting, so the next failure
        /// waits longer.
        /// </summary>
        public static async Task HandleReconnection()
        {
            int delayMs = (int)Math.Min(5000.0 * Math.Pow(2.0, Math.Min(reconnectAttempts, 6)), 60000.0);
            await Task.Delay(delayMs + wsJitter.Next(0, 3000));
            reconnectAttempts = checked(reconnectAttempts + 1);
            await ConnectToWebSocketAsync();
        }
    }
}
