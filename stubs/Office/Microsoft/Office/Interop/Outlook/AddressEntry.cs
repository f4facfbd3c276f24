// Stand-in for an Outlook address-book entry (Microsoft.Office.Interop.Outlook.AddressEntry); every entry here is an SMTP one.
namespace Microsoft.Office.Interop.Outlook
{
    public interface AddressEntry
    {
        string Name { get; }

        string Address { get; }

        string Type { get; }

        ExchangeUser GetExchangeUser();
    }
}
