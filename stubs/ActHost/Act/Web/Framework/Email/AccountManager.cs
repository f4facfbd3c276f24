// Stand-in for the CRM web program's e-mail accounts of a user: the accounts set up and the one in use (none until one
// is set up).
using System.Collections.Generic;

namespace Act.Web.Framework.Email
{
    public class AccountManager
    {
        public List<Account> Accounts { get; } = new List<Account>();

        /// <summary>The account in use: the one made current, else the first set up, else null.</summary>
        public Account CurrentAccount { get; set; }

        public Account GetCurrentAccount() => CurrentAccount ?? (Accounts.Count > 0 ? Accounts[0] : null);
    }
}
