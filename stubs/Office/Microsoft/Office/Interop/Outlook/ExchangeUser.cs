// Stand-in for an Exchange directory user (Microsoft.Office.Interop.Outlook.ExchangeUser); the in-memory store has none, so GetExchangeUser returns null.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ExchangeUser
    {
        string Name { get; }

        string PrimarySmtpAddress { get; }
    }
}
