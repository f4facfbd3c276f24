using System.Resources;

namespace GmailLauncher.Localization
{
    /// <summary>
    /// The plug-in's texts (LocalizedStrings.resx).
    /// </summary>
    internal static class LocalizedStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("GmailLauncher.Localization.LocalizedStrings", typeof(LocalizedStrings).Assembly));

        private static string Get(string name) => ResourceManager.GetString(name);

        internal static string ButtonCancel => Get(nameof(ButtonCancel));
        internal static string ButtonDone => Get(nameof(ButtonDone));
        internal static string DefaultRegarding => Get(nameof(DefaultRegarding));
        internal static string EmailSentHistoryTypeNotFound => Get(nameof(EmailSentHistoryTypeNotFound));
        internal static string FormInstructions => Get(nameof(FormInstructions));
        internal static string FormTitle => Get(nameof(FormTitle));
        internal static string GmailButtonToolTip => Get(nameof(GmailButtonToolTip));
        internal static string GmailOpenedHistoryFailed => Get(nameof(GmailOpenedHistoryFailed));
        internal static string HistoryBCCLabel => Get(nameof(HistoryBCCLabel));
        internal static string HistoryCCLabel => Get(nameof(HistoryCCLabel));
        internal static string HistoryToLabel => Get(nameof(HistoryToLabel));
        internal static string LabelBCC => Get(nameof(LabelBCC));
        internal static string LabelCC => Get(nameof(LabelCC));
        internal static string LabelMessage => Get(nameof(LabelMessage));
        internal static string LabelSubject => Get(nameof(LabelSubject));
        internal static string LabelTo => Get(nameof(LabelTo));
        internal static string NoEmailAddress => Get(nameof(NoEmailAddress));
        internal static string ToAddressRequired => Get(nameof(ToAddressRequired));
    }
}
