// Stand-in for WSE 2's list of the DIME attachments of a SOAP message.
using System.Collections.ObjectModel;

namespace Microsoft.Web.Services2.Dime
{
    public class DimeAttachmentCollection : Collection<DimeAttachment>
    {
    }
}
