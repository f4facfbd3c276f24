// Stand-in for an Outlook e-mail account: the profile's one SMTP account, delivering to the in-memory store.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AccountObject : Account
    {
        internal AccountObject(string address, Store store)
        {
            SmtpAddress = address;
            DeliveryStore = store;
        }

        public string DisplayName => SmtpAddress;

        public string UserName => SmtpAddress;

        public string SmtpAddress { get; }

        public OlAccountType AccountType => OlAccountType.olPop3;

        public Store DeliveryStore { get; }
    }
}
