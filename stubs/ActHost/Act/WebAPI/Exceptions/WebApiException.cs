// Stand-in for the CRM web API client library's error: a request the server refused, with its HTTP status.
using System;

namespace Act.WebAPI.Exceptions
{
    public class WebApiException : Exception
    {
        public WebApiException(int statusCode, string message)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
