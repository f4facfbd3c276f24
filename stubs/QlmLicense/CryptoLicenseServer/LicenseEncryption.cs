// Stand-in for CryptoLicenseServer.LicenseEncryption: the licence server's encryption key; no key is made here.
namespace CryptoLicenseServer
{
    public static class LicenseEncryption
    {
        public static readonly string AssemblyTrademarkKey = "";
    }
}
