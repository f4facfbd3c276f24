// Stand-in for QlmLicenseLib.EStoreKeysOptions: which keys are kept.
namespace QlmLicenseLib
{
    public enum EStoreKeysOptions
    {
        StoreComputerKeys
    }
}
