using System.Globalization;
using System.Resources;

namespace Act.Outlook.Sync
{
    /// <summary>The texts shared by the Outlook and Google parts of the tray program (StringResource.resx).</summary>
    internal static class StringResource
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Act.Outlook.Sync.StringResource", typeof(StringResource).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static string Google => ResourceManager.GetString("Google", Culture);

        internal static string InvalidVersionUpdateRequired => ResourceManager.GetString("InvalidVersionUpdateRequired", Culture);

        internal static string Outlook => ResourceManager.GetString("Outlook", Culture);
    }
}
