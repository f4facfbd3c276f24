// Stand-in for the CRM web API client library's response without a body: the HTTP status the server answered.
using System.Net;

namespace Act.WebAPI
{
    public class ApiResponse
    {
        public ApiResponse(HttpStatusCode statusCode)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
