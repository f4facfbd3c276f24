// Stand-in for an Outlook e-mail account (Microsoft.Office.Interop.Outlook.Account): its address, kind and the store it delivers to.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Account
    {
        string DisplayName { get; }

        string UserName { get; }

        string SmtpAddress { get; }

        OlAccountType AccountType { get; }

        Store DeliveryStore { get; }
    }
}
