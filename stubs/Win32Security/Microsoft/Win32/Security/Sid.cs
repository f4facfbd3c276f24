// Stand-in for Microsoft.Win32.Security.Sid (Win32 Security library): an account's SID, looked up by account name.
using System.Security.Principal;

namespace Microsoft.Win32.Security
{
    public class Sid
    {
        internal readonly SecurityIdentifier Identifier;

        public Sid(string accountName)
        {
            Identifier = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
        }
    }
}
