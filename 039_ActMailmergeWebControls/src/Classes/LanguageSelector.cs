/*
 * Sets the current thread's culture and UI culture from the web.config globalization UICulture,
 * falls back to a per-user registry value, and otherwise uses en-US. A lazily created shared
 * instance keeps the chosen culture's name, which CultureCode returns once SetCurrentCulture has
 * run.
 */
using System.Globalization;
using System.Threading;
using System.Web.Configuration;

using Microsoft.Win32;

namespace ActMailmerge.Web.Controls.Classes
{
    /// <summary>
    /// Returns the current culture that the application should be set to.
    /// </summary>
    public class LanguageSelector
    {
        /// <summary>
        /// Created on the first GetInstance call, and the private constructor leaves GetInstance as
        /// the only way to get an instance.
        /// </summary>
        private static LanguageSelector defaultInstance;

        /// <summary>
        /// Static, so the culture chosen last is shared by every caller.
        /// </summary>
        private static CultureInfo culture;
        /// <summary>
        /// Stays null until SetCurrentCulture has run.
        /// </summary>
        private string cultureCode;

        private LanguageSelector()
        {
        }

        public string CultureCode
        {
            get
            {
                return this.cultureCode;
            }
            private set
            {
                this.cultureCode = value;
            }
        }

        /// <summary>
        /// Obtains an instance of LanguageSelector
        /// </summary>
        /// <returns>The default instance.</returns>
        public static LanguageSelector GetInstance()
        {
            if (defaultInstance == null)
            {
                defaultInstance = new LanguageSelector();
            }

            return defaultInstance;
        }

        /// <summary>
        /// Sets the culture of the current thread.
        /// </summary>
        public void SetCurrentCulture()
        {
            // Config file?
            string cultureValue;

            // en-US is the default when neither config nor registry gives a usable value.
            culture = new CultureInfo("en-US");
            GlobalizationSection g = WebConfigurationManager.GetSection("system.web/globalization") as GlobalizationSection;
            cultureValue = g != null ? g.UICulture : null;
            // A configured UICulture wins, and the registry is read only when that value is
            // missing or empty.
            if (!string.IsNullOrEmpty(cultureValue))
            {
                culture = new CultureInfo(cultureValue);
            }
            else
            {
                object value = Registry.GetValue("HKEY_CURRENT_USER\\Software\\ACT\\IA", "MAILMERGE_CULTURECODE", null);
                if (value != null)
                {
                    // Only "english", "french" and "-1" are recognised, and any other value leaves
                    // en-US; for example "french" gives fr-CA.
                    if (value.ToString() == "english")
                    {
                        culture = new CultureInfo("en-US");
                    }
                    if (value.ToString() == "french")
                    {
                        culture = new CultureInfo("fr-CA");
                    }
                    if (value.ToString() == "-1")
                    {
                        culture = new CultureInfo("en-US");
                    }
                }
            }

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            this.CultureCode = culture.Name;
        }
    }
}
