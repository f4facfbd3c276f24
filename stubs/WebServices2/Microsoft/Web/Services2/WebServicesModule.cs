// Stand-in for WSE 2's server-side processing (registered in Web.config): turns a DIME request (application/dime) into
// its SOAP envelope for the ASMX handler and puts the attachments that follow it in RequestSoapContext.Current.
using System;
using System.IO;
using System.Web;
using Microsoft.Web.Services2.Dime;

namespace Microsoft.Web.Services2
{
    public class WebServicesModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) =>
            {
                HttpRequest request = application.Context.Request;
                if (request.ContentType == null || !request.ContentType.StartsWith(DimeMessage.ContentType, StringComparison.OrdinalIgnoreCase)) return;
                SoapContext context = RequestSoapContext.Current;
                request.ContentType = "text/xml; charset=utf-8";
                request.Filter = new EnvelopeStream(request.Filter, context);
            };
        }

        public void Dispose() { }

        /// <summary>Reads the whole DIME message on first read, then gives the envelope's bytes.</summary>
        private sealed class EnvelopeStream : Stream
        {
            private readonly Stream dime;
            private readonly SoapContext context;
            private MemoryStream envelope;

            internal EnvelopeStream(Stream dime, SoapContext context)
            {
                this.dime = dime;
                this.context = context;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (envelope == null)
                {
                    var all = new MemoryStream();
                    byte[] chunk = new byte[8192];
                    int n;
                    while ((n = dime.Read(chunk, 0, chunk.Length)) > 0) all.Write(chunk, 0, n);
                    all.Position = 0;
                    envelope = new MemoryStream(DimeMessage.Read(all, context.Attachments));
                }
                return envelope.Read(buffer, offset, count);
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
    }
}
