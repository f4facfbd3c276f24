/*
 * Reads the per-user "provider" registry value under the service's web key and wraps it in a
 * Provider. The method returns null when the key or value is missing, when the value is empty, or
 * when any exception occurs, including a value that is not a string.
 */
using System;
using Microsoft.Win32;

namespace DRADEVAN.Outlook.Service
{
    internal class APFWProviderConfig : Act.Outlook.Service.AppCommon.ProviderConfig
    {
        protected override Act.Outlook.Service.AppCommon.Provider GetMainProvider()
        {
            Act.Outlook.Service.AppCommon.Provider provider = null;
            try
            {
                // Registry.CurrentUser maps to the running user's hive, so each Windows user can
                // have a different provider.
                using (RegistryKey userRoot = Registry.CurrentUser)
                {

                    using (RegistryKey theKey = userRoot.OpenSubKey(@"Software\Act\OutlookHistoryService\web\"))
                    {
                        if (theKey != null)
                        {
                            // The cast throws InvalidCastException for non-string values such as a
                            // DWORD, and the catch below turns that into a null result.
                            string prov = (string)theKey.GetValue("provider");
                            // A missing or empty value leaves provider null instead of building a
                            // Provider from nothing.
                            if ((prov != null) && (prov != string.Empty))
                            {
                                provider = new Act.Outlook.Service.AppCommon.Provider(prov);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            return provider;
        }
    }
}
