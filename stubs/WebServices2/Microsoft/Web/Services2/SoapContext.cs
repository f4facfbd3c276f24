// Stand-in for WSE 2's SOAP message context: the DIME attachments that go with one SOAP message.
using Microsoft.Web.Services2.Dime;

namespace Microsoft.Web.Services2
{
    public class SoapContext
    {
        public DimeAttachmentCollection Attachments { get; } = new DimeAttachmentCollection();
    }
}
