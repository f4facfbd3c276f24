// Stand-in for the CRM web API client library's HTTP helpers: the headers of a response, content headers included.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Act.WebAPI
{
    public static class HttpHelpers
    {
        public static Dictionary<string, IEnumerable<string>> ExtractHeaders(HttpResponseMessage response)
        {
            var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
            if (response.Content != null)
                foreach (var h in response.Content.Headers) headers[h.Key] = h.Value;
            return headers;
        }
    }
}
