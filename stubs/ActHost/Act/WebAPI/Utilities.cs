// Stand-in for the CRM web API client library's registry helpers: values under HKCU\SOFTWARE and HKLM\SOFTWARE.
using Microsoft.Win32;

namespace Act.WebAPI
{
    public static class Utilities
    {
        public static string HKCUSOFTWARE_KeyValue(string keyName, string valueName) => Value(Registry.CurrentUser, keyName, valueName);

        public static string HKLMSOFTWARE_KeyValue(string keyName, string valueName) => Value(Registry.LocalMachine, keyName, valueName);

        public static string HKLMSOFTWARE_KeyValue64(string keyName, string valueName)
        {
            using (RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                return Value(machine, keyName, valueName);
        }

        /// <summary>
        /// False only while the address books' AutoAttach value says false (the server records the mail itself then);
        /// a missing or unreadable value allows the add-in's own automatic history.
        /// </summary>
        public static bool ShouldAllowAutoAttach()
        {
            bool allow;
            return !bool.TryParse(HKCUSOFTWARE_KeyValue(@"ACT\APFWOutlookAddressBooks", "AutoAttach"), out allow) || allow;
        }

        private static string Value(RegistryKey root, string keyName, string valueName)
        {
            using (RegistryKey key = root.OpenSubKey(@"SOFTWARE\" + keyName.Replace(@"\\", @"\")))
                return key?.GetValue(valueName)?.ToString();
        }
    }
}
