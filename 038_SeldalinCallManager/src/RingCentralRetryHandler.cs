/*
 * A DelegatingHandler that resends idempotent GET requests after transient gateway or timeout
 * statuses and warns when the API's rate-limit headroom runs low. SendAsync buffers the request
 * body before the first send, so each retry can be rebuilt by CloneRequest, because a message
 * cannot be sent twice. After every response it calls WarnIfRunningLow and ErrorLog.NoteRequest.
 * It then either returns the response or disposes it and waits the time RetryDelay gives. The only
 * state shared across instances is the rate-limit note time, guarded by a lock.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager;

public class RingCentralRetryHandler : DelegatingHandler
{
    private const int MaxRetries = 3;

    private static readonly TimeSpan MaxRetryAfter = TimeSpan.FromSeconds(30.0);

    private static readonly object rateLimitSaid = RuntimeHelpers.GetObjectValue(new object());

    private const int LowRemainingThreshold = 2;

    private static DateTime lastRateLimitNote = DateTime.MinValue;

    /// <summary>The response to the last request a caller is waiting on (callers clear it before a request).</summary>
    public static HttpResponseMessage LastResponse;

    public RingCentralRetryHandler()
        : base(new HttpClientHandler())
    {
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        byte[] body = null;
        if (request.Content != null)
        {
            // The body is read before the first send because the original content may not be
            // readable again once it has been sent.
            body = await request.Content.ReadAsByteArrayAsync().ConfigureAwait(continueOnCapturedContext: false);
        }
        int retries = 0;
        while (true)
        {
            HttpResponseMessage response = await base.SendAsync((retries == 0) ? request : CloneRequest(request, body), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            WarnIfRunningLow(request, response);
            ErrorLog.NoteRequest(request.Method.Method, request.RequestUri, (int)response.StatusCode, response.Headers);
            // At most three retries, so a request is sent at most four times in all.
            if (retries >= 3 || !ShouldRetry(request.Method, response.StatusCode))
            {
                return response;
            }
            // The delay is taken before the response is disposed, because RetryDelay reads that
            // response's Retry-After header.
            TimeSpan delay = RetryDelay(response, retries);
            response.Dispose();
            await Task.Delay(delay, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            retries = checked(retries + 1);
        }
    }

    private static bool ShouldRetry(HttpMethod method, HttpStatusCode status)
    {
        // A 429 is returned to the caller at once and is never retried here.
        if (status == (HttpStatusCode)429)
        {
            return false;
        }
        if (method != HttpMethod.Get)
        {
            return false;
        }
        int statusCode = (int)status;
        // Only 408 and 502 through 504 count as transient; any other status, including 500, is
        // returned as it is.
        if (statusCode == 408 || (statusCode >= 502 && statusCode <= 504))
        {
            return true;
        }
        return false;
    }

    private static TimeSpan RetryDelay(HttpResponseMessage response, int attempt)
    {
        // A positive Retry-After delta wins but is capped, so 45 s becomes 30 s. Without one the
        // wait grows threefold: 500 ms, then 1500 ms, then 4500 ms for attempts 0, 1 and 2.
        TimeSpan? delta = response.Headers.RetryAfter?.Delta;
        if (delta.HasValue && delta.Value > TimeSpan.Zero)
        {
            return (!(delta.Value < MaxRetryAfter)) ? MaxRetryAfter : delta.Value;
        }
        return TimeSpan.FromMilliseconds(500.0 * Math.Pow(3.0, attempt));
    }

    /// <summary>
    /// Logs when X-Rate-Limit-Remaining parses to 2 or less, at most once every five minutes across
    /// all instances. A missing or non-numeric header is ignored, and any exception is swallowed so
    /// the request still completes.
    /// </summary>
    private static void WarnIfRunningLow(HttpRequestMessage request, HttpResponseMessage response)
    {
        try
        {
            if (!response.Headers.TryGetValues("X-Rate-Limit-Remaining", out var values))
            {
                return;
            }
            if (!int.TryParse(values.FirstOrDefault(), out int remaining))
            {
                return;
            }
            if (remaining > 2)
            {
                return;
            }
            object lockObject = rateLimitSaid;
            ObjectFlowControl.CheckForSyncLockOnValueType(lockObject);
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockObject, ref lockTaken);
                // The time is checked and updated under the lock, so concurrent low responses
                // yield only one log line. The log write itself happens after the lock is
                // released.
                if (DateTime.UtcNow - lastRateLimitNote < TimeSpan.FromMinutes(5.0))
                {
                    return;
                }
                lastRateLimitNote = DateTime.UtcNow;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }
            string limitGroup = HeaderOrUnknown(response, "X-Rate-Limit-Group");
            string limit = HeaderOrUnknown(response, "X-Rate-Limit-Limit");
            ErrorLog.LogError($"RingCentral rate limit nearly used up: {limitGroup} has {remaining} of {limit} left ({request.RequestUri})");
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }
    }

    private static string HeaderOrUnknown(HttpResponseMessage response, string name)
    {
        if (response.Headers.TryGetValues(name, out var values))
        {
            return values.FirstOrDefault() ?? "?";
        }
        return "?";
    }

    /// <summary>
    /// Copies the method, URI and headers, and wraps the buffered body in new content carrying the
    /// original content headers such as Content-Type.
    /// </summary>
    private static HttpRequestMessage CloneRequest(HttpRequestMessage request, byte[] body)
    {
        HttpRequestMessage httpRequestMessage = new HttpRequestMessage(request.Method, request.RequestUri);
        foreach (KeyValuePair<string, IEnumerable<string>> header in request.Headers)
        {
            httpRequestMessage.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
        if (body != null)
        {
            httpRequestMessage.Content = new ByteArrayContent(body);
            if (request.Content != null)
            {
                foreach (KeyValuePair<string, IEnumerable<string>> contentHeader in request.Content.Headers)
                {
                    httpRequestMessage.Content.Headers.TryAddWithoutValidation(contentHeader.Key, contentHeader.Value);
                }
            }
        }
        return httpRequestMessage;
    }

}
