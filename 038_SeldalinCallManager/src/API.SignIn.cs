/*
 * Runs the sign-in side of the static API class. It opens an OAuth authorization-code sign-in with
 * PKCE in a dialog, swaps the code for tokens, stores them, then awaits account, device and
 * phone-number lookups before calling refreshTimers. The pkceVerifier field links the two steps:
 * authenticate sets it and GetAccessToken sends it and then clears it, so authenticate must run
 * first. It also works out ACE access from the account's feature records, starts the periodic
 * timers, and serves the cached extension id, names and direct numbers.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Threading.Tasks;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using RestSharp;
namespace Seldalin.CallManager
{
    internal static partial class API
    {
        /// <summary>
        /// Returns NotLicensed only when there is no access token. A failed HTTP status, a body
        /// with no records array, or any exception gives Available, so Denied needs a definite
        /// false from the feature checks below.
        /// </summary>
        public static async Task<AceAccess> getACEPermission()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(TokenStore.AccessToken)) return AceAccess.NotLicensed;

                string rcUrl = string.Format("{0}/restapi/v1.0/account/~/extension/~/features", APIURL);
                // Each call builds its own client. If the 15 second timeout expires, the request
                // throws, and the catch turns that into Available.
                using (var http = new HttpClient())
                {
                    http.Timeout = TimeSpan.FromSeconds(15);
                    http.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
                    http.DefaultRequestHeaders.Accept.Clear();
                    http.DefaultRequestHeaders.Accept.Add(
                        new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                    var response = await http.GetAsync(rcUrl);
                    if (!response.IsSuccessStatusCode)
                        return AceAccess.Available;

                    var content = await response.Content.ReadAsStringAsync();
                    var records = JObject.Parse(content)["records"] as JArray;
                    if (records == null) return AceAccess.Available;

                    // Each lookup gives true, false or null. ReadRingSenseInsights true is enough
                    // on its own, and RingSense counts here only when ReadRingSenseInsights is
                    // null.
                    var readInsights = FeatureAvailable(records, "ReadRingSenseInsights");
                    var ringSense    = FeatureAvailable(records, "RingSense");
                    if (readInsights == true) return AceAccess.Available;
                    if (readInsights == null && ringSense == true) return AceAccess.Available;

                    bool? serviceWebFeature;
                    if (ringSense == true) serviceWebFeature = true;
                    else
                    {
                        bool? aiNotes = FeatureAvailable(records, "AIGeneratedNotes");
                        // ringSense is not true on this branch. So AIGeneratedNotes true gives
                        // true, false falls back to ringSense (false or null), and null gives
                        // null.
                        serviceWebFeature = !aiNotes.HasValue ? null : (aiNotes.Value ? true : ringSense);
                    }
                    if (serviceWebFeature != true)
                    {
                        bool? rsForSales = FeatureAvailable(records, "RingSenseForSales");
                        // RingSenseForSales true gives true and false keeps the earlier result.
                        // Null resets the result to null even if it was false.
                        serviceWebFeature = !rsForSales.HasValue ? null : (rsForSales.Value ? true : serviceWebFeature);
                    }
                    // A null result throws on .Value, and the catch returns Available. Denied is
                    // reached only with a definite false, for example when RingSense,
                    // AIGeneratedNotes and RingSenseForSales are all false.
                    return serviceWebFeature.Value ? AceAccess.Available : AceAccess.Denied;
                }
            }
            catch (Exception)
            {
                return AceAccess.Available; // network/parse hiccup: never lock the user out
            }
        }
/// <summary>
/// Only the challenge goes into the URL, with method S256. The verifier stays in pkceVerifier for
/// the later code exchange. ShowDialog blocks until the sign-in form closes.
/// </summary>
public static async void authenticate(){
            string url = string.Format("{0}?response_type={1}&client_id={2}&redirect_uri={3}&scope={4}", authorizationEndpoint, "code", ClientID, redirectURI, scope);
            pkceVerifier = NewPkceVerifier();
            url += string.Format("&code_challenge={0}&code_challenge_method=S256", PkceChallenge(pkceVerifier));
            using (var form = new AuthorizationForm(url))
            {
                form.ShowDialog();
            }

        }
        public static async Task GetAccessToken(string code)
        {
            try
            {
                var restClient = new RestClient(tokenEndpoint);
                var request = new RestRequest(Method.POST);
                request.Parameters.Clear();
                request.AddParameter("client_id", ClientID);
                request.AddParameter("Accept", "application/json");
                request.AddParameter("Content-Type", "application/x-www-form-urlencoded");
                request.AddParameter("grant_type", "authorization_code");
                request.AddParameter("code", code);
                request.AddParameter("redirect_uri", redirectURI);
                request.AddParameter("code_verifier", pkceVerifier);
                // The verifier is cleared before the post. A second exchange without a new
                // authenticate call would send an empty verifier.
                pkceVerifier = "";
                // Post is a blocking call, so the HTTP round trip holds the calling thread even
                // though the method is async.
                var response = restClient.Post(request);

                // Code to handle the response from the server
                if (!response.IsSuccessful)
                {
                    MessageBox.Show("Authorization failed. Please try again.", "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    string text = response.Content;
                    var convertedJson = JObject.Parse(text);

                    string accessToken = convertedJson.GetValue("access_token").ToString();
                    string refreshToken = convertedJson.GetValue("refresh_token").ToString();
                    // expires_in is in seconds. For example, 3600 read at 10:00 local time stores
                    // an expiry of 11:00.
                    var expiresInSeconds = convertedJson.GetValue("expires_in").ToObject<int>();
                    DateTime localTime = DateTime.Now;
                    var tokenExpirationTime = localTime.AddSeconds(expiresInSeconds);
                    string ownerId = convertedJson["owner_id"].ToString();

                    TokenStore.AccessToken = accessToken;
                    TokenStore.RefreshToken = refreshToken;

                    // The expiry is saved as a local-time string and persisted at once, so it
                    // survives a restart.
                    My.MySettingsProperty.Settings.TokenExpirationTime = Conversions.ToString(tokenExpirationTime);
                    My.MySettingsProperty.Settings.Save();

                    Module1.RefreshTextMenuState();
                    seldalinToolBar.IconsNeedLayingOutAgain();

                    // The tokens are stored and the menu and toolbar refreshed first. Each lookup
                    // is then awaited in turn, and only after all of them does refreshTimers run.
                    await GetAccountOwnerDetails(accessToken, ownerId);

                    await getDeviceID();
                    await GetExtensionPhoneNumbers();

                    refreshTimers();
                }
            }
            catch (WebException ex)
            {
                // Only WebException is caught here. A parse error or a missing key in the response
                // escapes to the caller.
                MessageBox.Show("An error occurred: " + ex.Message, "RingCentral", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        public static async void startTimers()
        {
            // Stops any running timers first, so calling this again replaces the timers instead of
            // adding more.
            StopTimers();
            if (Module1.callMonitoring)
            {
                // The socket connection is started without waiting for it to finish.
                _ = WebSocketClient.ConnectToWebSocketAsync();
                refreshSocketTimer = new System.Timers.Timer();
                // 20 × 60 × 1000 gives 1,200,000 ms, which is 20 minutes. The heartbeat runs every
                // 8 minutes and the token check every minute.
                refreshSocketTimer.Interval = 20.0 * 60.0 * 1000.0;
                refreshSocketTimer.Enabled = true;

                heartbeatTimer = new System.Timers.Timer();
                heartbeatTimer.Interval = 8 * 60 * 1000;
                heartbeatTimer.Enabled = true;


            }
            refreshTokenTimer = new System.Timers.Timer();
            refreshTokenTimer.Interval = 60 * 1000;
            refreshTokenTimer.Enabled = true;

        }

        // The extension id cannot change while the app runs, so cache it after a
        // one-time lookup instead of hitting /extension/~ on every call / contact fetch.
        public static async Task<string> GetCurrentExtensionId()
        {
            // Only a non-empty id is cached. After a failed or empty lookup, the next call tries
            // the request again.
            if (!string.IsNullOrEmpty(ownExtensionId))
                return ownExtensionId;
            if (string.IsNullOrWhiteSpace(TokenStore.AccessToken))
                return "";
            try
            {
                // A null result or any exception leaves ownExtensionId unchanged, and its current
                // value is returned.
                JObject ext = await RcGetJsonAsync(string.Format("{0}/restapi/v1.0/account/~/extension/~", APIURL));
                if (ext != null)
                    ownExtensionId = (string)ext["id"] ?? "";
            }
            catch
            {
            }
            return ownExtensionId;
        }

        // Looks up a cached direct number for an extension id. Returns "" on a miss.
        public static async Task<string> GetCachedDirectNumber(string ownerId)
        {
            if (string.IsNullOrWhiteSpace(ownerId))
                return "";
            // The extension maps are made sure of before the lookup. The id is trimmed, so " 101 "
            // finds the entry for "101", and a stored null comes back as "".
            await EnsureExtensionMapsAsync();
            string value = null;
            if (extensionDirectNumbers != null && extensionDirectNumbers.TryGetValue(ownerId.Trim(), out value))
                return value ?? "";
            return "";
        }

        /// <summary>
        /// Works the same way as GetCachedDirectNumber but reads extensionNames. It returns "" for
        /// a blank id, a miss or a null entry.
        /// </summary>
        public static async Task<string> GetCachedName(string ownerId)
        {
            if (string.IsNullOrWhiteSpace(ownerId))
                return "";
            await EnsureExtensionMapsAsync();
            string value = null;
            if (extensionNames != null && extensionNames.TryGetValue(ownerId.Trim(), out value))
                return value ?? "";
            return "";
        }
    }
}
