// Stand-in for Microsoft.Win32.Security.SecurityDescriptor (Win32 Security library): a registry key's security, handed on to RegistrySecurity.
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Microsoft.Win32.Security
{
    public class SecurityDescriptor
    {
        readonly RegistrySecurity security;

        SecurityDescriptor(RegistrySecurity security)
        {
            this.security = security;
        }

        public static SecurityDescriptor GetRegistryKeySecurity(IntPtr keyHandle, SECURITY_INFORMATION info)
        {
            using (RegistryKey key = RegistryKey.FromHandle(new SafeRegistryHandle(keyHandle, false)))
                return new SecurityDescriptor(key.GetAccessControl(Sections(info)));
        }

        public Dacl Dacl
        {
            get
            {
                Dacl dacl = new Dacl();
                foreach (RegistryAccessRule rule in security.GetAccessRules(true, false, typeof(SecurityIdentifier)))
                    dacl.Rules.Add(rule);
                return dacl;
            }
        }

        public void SetDacl(Dacl dacl)
        {
            foreach (RegistryAccessRule rule in security.GetAccessRules(true, false, typeof(SecurityIdentifier)))
                security.RemoveAccessRuleSpecific(rule);
            foreach (RegistryAccessRule rule in dacl.Rules)
                security.AddAccessRule(rule);
        }

        public void SetRegistryKeySecurity(IntPtr keyHandle, SECURITY_INFORMATION info)
        {
            using (RegistryKey key = RegistryKey.FromHandle(new SafeRegistryHandle(keyHandle, false)))
                key.SetAccessControl(security);
        }

        static AccessControlSections Sections(SECURITY_INFORMATION info)
        {
            return (info & SECURITY_INFORMATION.DACL_SECURITY_INFORMATION) != 0 ? AccessControlSections.Access : AccessControlSections.None;
        }
    }
}
