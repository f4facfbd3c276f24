// Stand-in for Microsoft.Win32.Security.SECURITY_INFORMATION (Win32 Security library): which parts of a security descriptor to read or write.
namespace Microsoft.Win32.Security
{
    public enum SECURITY_INFORMATION
    {
        DACL_SECURITY_INFORMATION = 4
    }
}
