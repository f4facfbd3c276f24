// Stand-in for one Outlook recipient (Microsoft.Office.Interop.Outlook.Recipient): name, address and To/CC/BCC type.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipient
    {
        string Name { get; }

        string Address { get; }

        int Type { get; set; }

        bool Resolved { get; }

        AddressEntry AddressEntry { get; }

        bool Resolve();
    }
}
