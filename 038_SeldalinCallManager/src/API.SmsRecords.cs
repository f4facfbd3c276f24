/*
 * Reads SMS records for a date range from the account's message store and provides small helpers
 * for record times and history updates. FetchSmsRecordsAsync sends one bearer-authenticated GET
 * per page, using the token from TokenStore, and gathers every page's records into a single list.
 * CallStartTime and SmsSortTime turn a record into a DateTime for ordering. UpdateHistory writes
 * back only the fields it is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using Newtonsoft.Json.Linq;

namespace Seldalin.CallManager;

internal static partial class API
{
    /// <summary>
    /// Each alias shares the integer value of its partner, so Allowed == Available and NoPlan ==
    /// NotLicensed; Enum.ToString on such a value may print either name.
    /// </summary>
    public enum AceAccess
    {
        Available,
        NoPermission,
        NotLicensed,
        Unknown,
        // The same answers as spelled by AceAccessAsync and getACEPermission.
        NoPlan = NotLicensed,
        Allowed = Available,
        Denied = NoPermission
    }

    /// <summary>
    /// Collects every SMS record between the two dates by following nextPageToken until the server
    /// stops returning one. A failed page throws an HttpRequestException carrying the status and
    /// response body, so a partial result is never returned as if complete.
    /// </summary>
    private static async Task<List<JObject>> FetchSmsRecordsAsync(DateTime dateFrom, DateTime dateTo)
    {
        List<JObject> records = new List<JObject>();
        string pageToken = null;
        // Both bounds use one fixed invariant pattern, so the query text does not depend on the
        // machine's culture.
        string fromText = dateFrom.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        string toText = dateTo.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        // This plain client has no retry handler, so a transient failure on any page ends the
        // whole fetch; the finally block disposes it on success and on throw.
        HttpClient client = new HttpClient();
        try
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", TokenStore.AccessToken);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            while (true)
            {
                // The base query is rebuilt on every pass, and only the token part changes between
                // pages; perPage=250 sets how many records each page holds.
                string url = $"{APIURL}/restapi/v1.0/account/~/extension/~/message-store" + $"?dateFrom={Uri.EscapeDataString(fromText)}&dateTo={Uri.EscapeDataString(toText)}" + "&messageType=SMS&perPage=250";
                if (!string.IsNullOrWhiteSpace(pageToken))
                {
                    url += $"&pageToken={Uri.EscapeDataString(pageToken)}";
                }
                HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(continueOnCapturedContext: false);
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                if (response.IsSuccessStatusCode)
                {
                    JObject jObject = JObject.Parse(text);
                    // A page with no "records" array adds nothing, but its nextPageToken is still
                    // followed.
                    if (jObject["records"] is JArray pageRecords)
                    {
                        foreach (JObject record in pageRecords)
                        {
                            records.Add(record);
                        }
                    }
                    // If "navigation" or "nextPageToken" is absent, the cast yields null and the
                    // loop ends on the next check.
                    pageToken = (string)(jObject["navigation"]?["nextPageToken"]);
                    if (string.IsNullOrWhiteSpace(pageToken))
                    {
                        break;
                    }
                    continue;
                }
                // Any non-success status stops paging and is reported with the response body.
                throw new HttpRequestException($"SMS page request failed with status {(int)response.StatusCode} {response.ReasonPhrase}: {text}");
            }
        }
        finally
        {
            client.Dispose();
        }
        return records;
    }

    private static DateTime CallStartTime(JObject record)
    {
        // A record whose startTime gives no value gets DateTime.MinValue, so it compares earlier
        // than any dated record.
        DateTime? dateTime = RingCentralTime((string)record["startTime"]);
        return (!dateTime.HasValue) ? DateTime.MinValue : dateTime.GetValueOrDefault();
    }

    private static DateTime SmsSortTime(JObject record)
    {
        return SmsCreationTime(record);
    }

    /// <summary>
    /// A blank details string or a null attachment leaves the stored value as it is, but Update is
    /// called in every case, even when neither field changed.
    /// </summary>
    private static void UpdateHistory(History history, string details, Attachment attachment)
    {
        if (!string.IsNullOrWhiteSpace(details))
        {
            history.Details = details;
        }
        if (attachment != null)
        {
            history.Attachment = attachment;
        }
        history.Update();
    }
}
