// Stand-in for Microsoft.Win32.Security.AceAccessAllowed (Win32 Security library): an access-allowed ACE, as a registry access rule.
using System.Security.AccessControl;

namespace Microsoft.Win32.Security
{
    public class AceAccessAllowed
    {
        internal readonly RegistryAccessRule Rule;

        public AceAccessAllowed(Sid sid, AccessType access)
        {
            RegistryRights rights = access == AccessType.GenericAll ? RegistryRights.FullControl : (RegistryRights)access;
            Rule = new RegistryAccessRule(sid.Identifier, rights, AccessControlType.Allow);
        }
    }
}
