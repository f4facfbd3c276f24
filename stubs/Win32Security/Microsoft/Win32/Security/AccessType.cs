// Stand-in for Microsoft.Win32.Security.AccessType (Win32 Security library): the access an ACE grants.
namespace Microsoft.Win32.Security
{
    public enum AccessType
    {
        GenericAll = 0x10000000
    }
}
