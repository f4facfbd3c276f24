// Stand-in for the e-mail accounts of an Outlook profile: an in-memory list.
namespace Microsoft.Office.Interop.Outlook
{
    internal sealed class AccountsObject : ComList<Account>, Accounts
    {
        internal AccountsObject(Account account)
        {
            List.Add(account);
        }
    }
}
