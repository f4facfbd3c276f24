// Stand-in for QlmLicenseLib.ELicenseStatus: the state of a licence key.
namespace QlmLicenseLib
{
    public enum ELicenseStatus
    {
        StatusUnknown
    }
}
