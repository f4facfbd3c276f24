// Stand-in for QlmLicenseLibrary.LicenseKeyProperties: the licence library's key material; no key is made here.
namespace QlmLicenseLibrary
{
    public static class LicenseKeyProperties
    {
        public static readonly string gRSAPublicKey = "";
    }
}
