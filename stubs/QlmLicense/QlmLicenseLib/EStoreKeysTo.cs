// Stand-in for QlmLicenseLib.EStoreKeysTo: where activated keys are kept.
namespace QlmLicenseLib
{
    public enum EStoreKeysTo
    {
        StoreKeysToRegistry
    }
}
