// Stand-in for CryptoLicenseServer.CryptoLicenseServerEx: the licence server's identity, web key and address; there is no server, so all are empty.
namespace CryptoLicenseServer
{
    public static class CryptoLicenseServerEx
    {
        public static readonly string AssemblyGuid_L = "";
        public static readonly string AssemblyTrademarkWebSecureKey = "";
        public static readonly string Web_Service_Url = "";
    }
}
