// Stand-in for the CRM SDK's licence: it answers the lowest tier, no serial and no Premium Plus; only a test's own call sets another.
namespace Act.Shared.Licensing
{
    public class LicenseManager
    {
        public ProductTier ProductTier { get; set; } = ProductTier.None;
        public string Serial { get; set; }
        public bool IsSerialPremiumPlus { get; set; }
    }
}
