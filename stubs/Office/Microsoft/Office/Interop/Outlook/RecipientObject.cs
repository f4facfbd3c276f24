// Stand-in for an Outlook recipient: parses "Name <address>" or a bare address; an address with '@' resolves.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class RecipientObject : Recipient
    {
        internal RecipientObject(string text, int type)
        {
            text = (text ?? "").Trim();
            int lt = text.IndexOf('<'), gt = text.LastIndexOf('>');
            if (lt >= 0 && gt > lt)
            {
                Address = text.Substring(lt + 1, gt - lt - 1).Trim();
                Name = text.Substring(0, lt).Trim().Trim('"');
                if (Name.Length == 0) Name = Address;
            }
            else
            {
                Address = text;
                Name = text;
            }
            Type = type;
        }

        public string Name { get; }

        public string Address { get; }

        public int Type { get; set; }

        public bool Resolved => Address.IndexOf('@') > 0;

        public AddressEntry AddressEntry => new AddressEntryObject(Name, Address);

        public bool Resolve() => Resolved;

        public override string ToString() => Name == Address ? Address : Name + " <" + Address + ">";
    }
}
