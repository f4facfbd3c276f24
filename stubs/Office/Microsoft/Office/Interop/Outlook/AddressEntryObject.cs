// Stand-in for an Outlook address-book entry: a name and an SMTP address, with no Exchange user behind it.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AddressEntryObject : AddressEntry
    {
        internal AddressEntryObject(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }

        public string Address { get; }

        public string Type => "SMTP";

        public ExchangeUser GetExchangeUser() => null;
    }
}
