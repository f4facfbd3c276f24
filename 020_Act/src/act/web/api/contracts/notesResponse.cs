using System.Collections.Generic;

namespace act.web.api.contracts
{
    /// <summary>The answer to a notes request: its HTTP status, its headers and what its body was read as.</summary>
    public class notesResponse<T>
    {
        public notesResponse(int statusCode, IDictionary<string, IEnumerable<string>> headers, T result)
        {
            StatusCode = statusCode;
            Headers = headers;
            Result = result;
        }

        public int StatusCode { get; }

        public IDictionary<string, IEnumerable<string>> Headers { get; }

        public T Result { get; }
    }
}
