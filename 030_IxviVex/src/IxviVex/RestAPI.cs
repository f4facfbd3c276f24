/*
 * Sends GET, POST, PATCH, PUT and DELETE requests that ask for JSON, with optional Basic or Bearer
 * Authorization, one optional extra header and, for every verb but GET, an optional string body.
 * The public wrappers only build an AuthenticationHeaderValue and forward to one core method per
 * verb. Each core method creates its own HttpClient, fills in an HttpRequestMessage and returns
 * the HttpResponseMessage it gets back. The Content helpers call a core method, read the body as a
 * string and dispose the response. All members are static and the class has no fields, so calls
 * share no state and may come in any order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace IxviVex
{
    class RestAPI
    {
        #region Http Response

        #region Get Http Response

        public static async Task<HttpResponseMessage> GetHttpResponse(string url)
        {
            // Passing null for the header makes the core method skip the Authorization step, so
            // the request carries the Accept header and nothing else.
            return await GetHttpResponse(url, null);
        }

        public static async Task<HttpResponseMessage> GetHttpResponseWithBasicAuth(string url, string username, string password)
        {
            // The Authorization value is whatever Base64.Encode returns for the user name and
            // password joined by a colon; for example "bob" and "pw" are encoded together as the
            // single string "bob:pw".
            return await GetHttpResponse(url, new AuthenticationHeaderValue("Basic", Base64.Encode(username + ":" + password)));
        }

        public static async Task<HttpResponseMessage> GetHttpResponseWithBasicAuth(string url, string encodedCredentials)
        {
            // The credentials are placed after "Basic" exactly as given, so no encoding step runs
            // here.
            return await GetHttpResponse(url, new AuthenticationHeaderValue("Basic", encodedCredentials));
        }

        public static async Task<HttpResponseMessage> GetHttpResponseWithBearerToken(string url, string token, string additionalHeader = null, string additionalHeaderValue = null)
        {
            // Named arguments route the extra header name and value to the core method's optional
            // parameters.
            return await GetHttpResponse(url, new AuthenticationHeaderValue("Bearer", token), additionalHeader: additionalHeader, additionalHeaderValue: additionalHeaderValue);
        }

        private static async Task<HttpResponseMessage> GetHttpResponse(string url, AuthenticationHeaderValue authHeader, string additionalHeader = null, string additionalHeaderValue = null)
        {
            // A new client is created per call and disposed when the block ends; the returned
            // response stays readable afterwards because SendAsync by default buffers the whole
            // body before its task completes.
            using (var client = new HttpClient())
            {
                var req = new HttpRequestMessage(HttpMethod.Get, url);
                // Accept is added to rather than replaced, so every request from this class asks
                // for application/json.
                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (authHeader != null)
                    req.Headers.Authorization = authHeader;

                // A null, empty or whitespace name adds no header; a name HttpClient treats as a
                // content header, such as Content-Type, makes Headers.Add throw, and a GET built
                // here has no content to hold one.
                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                // Awaiting rethrows network failures and timeouts as the bare exception, such as
                // HttpRequestException, not wrapped in an AggregateException.
                var task = client.SendAsync(req);
                await task;

                // The task has already completed after the await, so Result returns at once; a
                // status such as 404 or 500 still arrives as a normal response, because SendAsync
                // does not throw on HTTP status codes.
                var response = task.Result;

                return response;
            }
        }

        private static async Task<string> GetHttpResponseContent(string url, AuthenticationHeaderValue authHeader)
        {
            // The body is read in full before the using blocks dispose the content and the
            // response, so only the string leaves this method.
            using (var response = await GetHttpResponse(url, authHeader))
            using (var content = response.Content)
            {
                return await content.ReadAsStringAsync();
            }
        }

        #endregion

        #region Post Http Response

        /// <summary>
        /// This overload takes no Authorization parameter; each dictionary entry becomes a request
        /// header, so the dictionary must not be null, and an empty one adds nothing.
        /// </summary>
        public static async Task<HttpResponseMessage> PostHttpResponse(string url, Dictionary<string, string> headers, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            using (var client = new HttpClient())
            {
                var req = new HttpRequestMessage(HttpMethod.Post, url);

                // Entries are added before Accept, so an "Accept" key in the dictionary leaves the
                // request with both that value and application/json.
                foreach (var key in headers.Keys)
                {
                    req.Headers.Add(key, headers[key]);
                }

                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                // Null, empty or whitespace-only content sends the request with no body and
                // therefore no Content-Type; otherwise the body is UTF-8 and Content-Type is
                // contentType with a charset, for example "application/json; charset=utf-8".
                if (!string.IsNullOrWhiteSpace(content))
                    req.Content = new StringContent(content, Encoding.UTF8, contentType);

                var task = client.SendAsync(req);
                await task;

                var response = task.Result;

                return response;
            }
        }

        public static async Task<HttpResponseMessage> PostHttpResponseWithBasicAuth(string url, string username, string password, string content, string contentType = "application/json")
        {
            // Only the body and content type are forwarded, so the extra header parameters fall
            // back to their null defaults.
            return await PostHttpResponse(url, new AuthenticationHeaderValue("Basic", Base64.Encode(username + ":" + password)), content, contentType);
        }

        /// <summary>
        /// Follows the same steps as the dictionary overload, except that the Authorization header
        /// comes from a typed value and is skipped when null.
        /// </summary>
        public static async Task<HttpResponseMessage> PostHttpResponse(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            using (var client = new HttpClient())
            {
                var req = new HttpRequestMessage(HttpMethod.Post, url);
                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (authHeader != null)
                    req.Headers.Authorization = authHeader;

                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                if (!string.IsNullOrWhiteSpace(content))
                    req.Content = new StringContent(content, Encoding.UTF8, contentType);

                var task = client.SendAsync(req);
                await task;

                var response = task.Result;

                return response;
            }
        }

        public static async Task<HttpResponseMessage> PostHttpResponseWithBearerToken(string url, string token, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            return await PostHttpResponse(url, new AuthenticationHeaderValue("Bearer", token), content, contentType, additionalHeader, additionalHeaderValue);
        }

        private static async Task<string> PostHttpResponseContent(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            // Forwards every argument to the typed POST overload and returns the response body as
            // a string once it has been read.
            using (var response = await PostHttpResponse(url, authHeader, content, contentType, additionalHeader, additionalHeaderValue))
            using (var response_content = response.Content)
            {
                return await response_content.ReadAsStringAsync();
            }
        }

        #endregion

        #region Patch Http Response

        public static async Task<HttpResponseMessage> PatchHttpResponseWithBearerToken(string url, string token, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            // Wraps the token in a Bearer header and forwards the rest unchanged to the PATCH core
            // method.
            return await PatchHttpResponse(url, new AuthenticationHeaderValue("Bearer", token), content, contentType, additionalHeader, additionalHeaderValue);
        }

        public static async Task<HttpResponseMessage> PatchHttpResponse(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            using (var client = new HttpClient())
            {
                // The method is built from its name, so the request line reads PATCH; the header
                // and body steps below match the POST core.
                var req = new HttpRequestMessage(new HttpMethod("PATCH"), url);
                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (authHeader != null)
                    req.Headers.Authorization = authHeader;

                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                if (!string.IsNullOrWhiteSpace(content))
                    req.Content = new StringContent(content, Encoding.UTF8, contentType);

                var task = client.SendAsync(req);
                await task;

                var response = task.Result;

                return response;
            }
        }

        #endregion

        #region Put Http Response

        /// <summary>
        /// Private, so within this class it is reached through PutHttpResponseContent and
        /// PutHttpResponseWithBearerToken.
        /// </summary>
        private static async Task<HttpResponseMessage> PutHttpResponse(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            using (var client = new HttpClient())
            {
                var req = new HttpRequestMessage(HttpMethod.Put, url);
                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (authHeader != null)
                    req.Headers.Authorization = authHeader;

                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                if (!string.IsNullOrWhiteSpace(content))
                    req.Content = new StringContent(content, Encoding.UTF8, contentType);

                var task = client.SendAsync(req);
                await task;

                var response = task.Result;

                return response;
            }
        }

        public static async Task<string> PutHttpResponseContent(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            // The caller gets the body text but not the status code, so a failed PUT surfaces only
            // as whatever text the server sent back.
            using (var response = await PutHttpResponse(url, authHeader, content, contentType, additionalHeader, additionalHeaderValue))
            using (var responsecontent = response.Content)
            {
                return await responsecontent.ReadAsStringAsync();
            }
        }

        public static async Task<HttpResponseMessage> PutHttpResponseWithBearerToken(string url, string token, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            return await PutHttpResponse(url, new AuthenticationHeaderValue("Bearer", token), content, contentType, additionalHeader, additionalHeaderValue);
        }

        #endregion

        #region Delete Http Response

        public static async Task<HttpResponseMessage> DeleteHttpResponseWithBasicAuth(string url, string username, string password, string content, string contentType = "application/json")
        {
            // Encodes the credentials the same way as the Basic GET and POST wrappers; the extra
            // header parameters keep their null defaults.
            return await DeleteHttpResponse(url, new AuthenticationHeaderValue("Basic", Base64.Encode(username + ":" + password)), content, contentType);
        }

        public static async Task<HttpResponseMessage> DeleteHttpResponse(string url, AuthenticationHeaderValue authHeader, string content, string contentType = "application/json", string additionalHeader = null, string additionalHeaderValue = null)
        {
            using (var client = new HttpClient())
            {
                var req = new HttpRequestMessage(HttpMethod.Delete, url);
                req.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (authHeader != null)
                    req.Headers.Authorization = authHeader;

                if (!string.IsNullOrWhiteSpace(additionalHeader))
                    req.Headers.Add(additionalHeader, additionalHeaderValue);

                // A DELETE built here may carry a body, which is attached only when content has a
                // non-whitespace character.
                if (!string.IsNullOrWhiteSpace(content))
                    req.Content = new StringContent(content, Encoding.UTF8, contentType);

                var task = client.SendAsync(req);
                await task;

                // As in the other core methods, the response is returned whatever its status,
                // leaving the caller to check it.
                var response = task.Result;

                return response;
            }
        }

        #endregion

        #endregion
    }
}
