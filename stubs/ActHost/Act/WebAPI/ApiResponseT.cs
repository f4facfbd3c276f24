// Stand-in for the CRM web API client library's response with a body: the HTTP status and the result read from it.
using System.Net;
using System.Net.Http;

namespace Act.WebAPI
{
    public class ApiResponse<T> : ApiResponse
    {
        public ApiResponse(HttpResponseMessage response, T result)
            : this(response.StatusCode, result)
        {
        }

        public ApiResponse(HttpStatusCode statusCode, T result)
            : base(statusCode)
        {
            Result = result;
        }

        public T Result { get; }
    }
}
