using System.Globalization;
using System.Resources;

namespace Act.Outlook.Sync
{
    /// <summary>The tray program's texts (Strings.resx).</summary>
    internal static class Strings
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Act.Outlook.Sync.Strings", typeof(Strings).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string ActLogonQuestion => ResourceManager.GetString("ActLogonQuestion", Culture);

        internal static string Caption => ResourceManager.GetString("Caption", Culture);

        internal static string ClickBalloon => ResourceManager.GetString("ClickBalloon", Culture);

        internal static string LogonFailure => ResourceManager.GetString("LogonFailure", Culture);

        internal static string MenuItemExit => ResourceManager.GetString("MenuItemExit", Culture);

        internal static string MenuItemPreferences => ResourceManager.GetString("MenuItemPreferences", Culture);

        internal static string MenuItemViewHistory => ResourceManager.GetString("MenuItemViewHistory", Culture);

        internal static string NotifyIconDescription => ResourceManager.GetString("NotifyIconDescription", Culture);

        internal static string RestartOutlook => ResourceManager.GetString("RestartOutlook", Culture);

        internal static string SelectDatabase => ResourceManager.GetString("SelectDatabase", Culture);

        internal static string SynchronizationCanceled => ResourceManager.GetString("SynchronizationCanceled", Culture);

        internal static string SynchronizeWithGoogleMainMenu => ResourceManager.GetString("SynchronizeWithGoogleMainMenu", Culture);

        internal static string SynchronizeWithOutlookMainMenu => ResourceManager.GetString("SynchronizeWithOutlookMainMenu", Culture);

        internal static string UnableToConnectServer => ResourceManager.GetString("UnableToConnectServer", Culture);

        internal static string UnableToConnectToTheSageACT => ResourceManager.GetString("UnableToConnectToTheSageACT", Culture);
    }
}
