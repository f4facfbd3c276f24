// Stand-in for the CRM SDK's product tiers; None, the lowest, is what the stand-in's licence answers.
namespace Act.Shared.Licensing
{
    public enum ProductTier
    {
        None,
        Academic,
        EduPro,
        Premium,
        PowerPack,
        InteractiveDecisionLine
    }
}
