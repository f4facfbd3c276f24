// Stand-in for the CRM program's Win32 shell helpers: whether the Windows user runs as an administrator.
using System.Security.Principal;

namespace Act.Shared.Win32
{
    public static class Shell32
    {
        /// <summary>True when the current Windows identity is in the built-in Administrators role.</summary>
        public static bool IsUserAnAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
