// Stand-in for WSE 2's server-side access to the context of the SOAP request being served (filled by WebServicesModule).
using System.Web;

namespace Microsoft.Web.Services2
{
    public static class RequestSoapContext
    {
        private const string Key = "Microsoft.Web.Services2.RequestSoapContext";

        /// <summary>The current request's context (its attachments, none for a plain SOAP request); null outside a request.</summary>
        public static SoapContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http == null) return null;
                SoapContext context = http.Items[Key] as SoapContext;
                if (context == null) http.Items[Key] = context = new SoapContext();
                return context;
            }
        }
    }
}
