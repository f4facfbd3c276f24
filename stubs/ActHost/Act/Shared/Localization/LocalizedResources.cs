// Stand-in for the CRM host's localized texts (Act.Shared.Localization.LocalizedResources): the format of a history's subject line.
namespace Act.Shared.Localization
{
    public static class LocalizedResources
    {
        /// <summary>How an e-mail's subject is shown as a history's Regarding ({0} is the subject).</summary>
        public static string SubjectPresentation => "{0}";
    }
}
