// Stand-in for the schedule library's string resource class: looks a name up in the application's customized strings, then in this assembly's "Infragistics.Win.UltraWinSchedule.strings" resource.
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
    internal static class SR
    {
        internal const string BaseResourceName = "Infragistics.Win.UltraWinSchedule.strings";

        private static ResourceManager resources;

        private static ResourceManager Resources
        {
            get
            {
                if (resources == null)
                    resources = new ResourceManager(BaseResourceName, typeof(SR).Assembly);
                return resources;
            }
        }

        /// <summary>The text for the name, formatted with the arguments; the name itself when no text is found.</summary>
        public static string GetString(string name, params object[] args)
        {
            string text = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);
            if (text == null)
            {
                try
                {
                    text = Resources.GetString(name, CultureInfo.CurrentUICulture);
                }
                catch (MissingManifestResourceException)
                {
                    text = null;
                }
            }
            if (text == null)
                text = name;
            return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }

        public static object GetObject(string name)
        {
            try
            {
                return Resources.GetObject(name, CultureInfo.CurrentUICulture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
