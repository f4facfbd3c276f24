// Stand-in for the CRM SDK's licence key properties: the application's key and id for the licence controls; no key is made here.
namespace Act.Shared.Licensing.Configuration
{
    public static class LicenseKeyProperties
    {
        public static readonly string gAppTrademarkKey = "";
        public static readonly string gAppGuid = "";
    }
}
