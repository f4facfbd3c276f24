using System.Globalization;
using System.Resources;

namespace ScratchPad.Common.Properties
{
    /// <summary>The texts of the scratch-pad window (Resources.resx).</summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("ScratchPad.Common.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string Title => ResourceManager.GetString("Title", Culture);
        internal static string History => ResourceManager.GetString("History", Culture);
        internal static string Note => ResourceManager.GetString("Note", Culture);
        internal static string Call => ResourceManager.GetString("Call", Culture);
        internal static string Meeting => ResourceManager.GetString("Meeting", Culture);
        internal static string Todo => ResourceManager.GetString("Todo", Culture);
        internal static string Configure => ResourceManager.GetString("Configure", Culture);
        internal static string Print => ResourceManager.GetString("Print", Culture);
    }
}
