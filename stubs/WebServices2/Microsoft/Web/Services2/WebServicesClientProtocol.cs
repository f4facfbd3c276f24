// Stand-in for WSE 2's client proxy base: a SOAP client whose request carries the DIME attachments of RequestSoapContext
// (the envelope and the attachments are sent as one application/dime message when there are any).
using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Dime;

namespace Microsoft.Web.Services2
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        public SoapContext RequestSoapContext { get; } = new SoapContext();

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = (HttpWebRequest)base.GetWebRequest(uri);
            return RequestSoapContext.Attachments.Count == 0 ? (WebRequest)request : new DimeWebRequest(request, RequestSoapContext.Attachments);
        }

        /// <summary>Holds the envelope the SOAP client writes, and sends it with the attachments when the reply is asked for.</summary>
        private sealed class DimeWebRequest : WebRequest
        {
            private readonly HttpWebRequest inner;
            private readonly DimeAttachmentCollection attachments;
            private readonly EnvelopeBuffer envelope = new EnvelopeBuffer();

            internal DimeWebRequest(HttpWebRequest inner, DimeAttachmentCollection attachments)
            {
                this.inner = inner;
                this.attachments = attachments;
            }

            public override string Method { get { return inner.Method; } set { inner.Method = value; } }
            public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }
            public override long ContentLength { get { return inner.ContentLength; } set { } }
            public override WebHeaderCollection Headers { get { return inner.Headers; } set { inner.Headers = value; } }
            public override Uri RequestUri => inner.RequestUri;
            public override int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; } }
            public override ICredentials Credentials { get { return inner.Credentials; } set { inner.Credentials = value; } }
            public override bool PreAuthenticate { get { return inner.PreAuthenticate; } set { inner.PreAuthenticate = value; } }
            public override IWebProxy Proxy { get { return inner.Proxy; } set { inner.Proxy = value; } }

            public override Stream GetRequestStream() => envelope;

            public override WebResponse GetResponse()
            {
                var message = new MemoryStream();
                DimeMessage.Write(message, envelope.ToArray(), attachments);
                inner.ContentType = DimeMessage.ContentType;
                inner.ContentLength = message.Length;
                using (Stream body = inner.GetRequestStream()) message.WriteTo(body);
                return inner.GetResponse();
            }

            public override void Abort() => inner.Abort();

            private sealed class EnvelopeBuffer : MemoryStream
            {
                public override void Close() { }
            }
        }
    }
}
