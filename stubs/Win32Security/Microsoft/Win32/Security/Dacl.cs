// Stand-in for Microsoft.Win32.Security.Dacl (Win32 Security library): the explicit access rules of a discretionary ACL.
using System.Collections.Generic;
using System.Security.AccessControl;

namespace Microsoft.Win32.Security
{
    public class Dacl
    {
        internal readonly List<RegistryAccessRule> Rules = new List<RegistryAccessRule>();

        public void AddAce(AceAccessAllowed ace)
        {
            Rules.Add(ace.Rule);
        }
    }
}
