// Stand-in for the CRM web API client library's database configuration: one address book of HKCU\SOFTWARE\<prefix>\<n>
// (user, encrypted password, host, database, WebAPIURL, default) and the bearer token of its log-on.
using System;
using System.Linq;
using Microsoft.Win32;

namespace Act.WebAPI
{
    public class ActDatabaseConfiguration
    {
        public ActDatabaseConfiguration(string prefix, int keyId)
        {
            KeyId = keyId.ToString();
            string key = prefix + @"\" + KeyId;
            User = Utilities.HKCUSOFTWARE_KeyValue(key, "user");
            Host = Utilities.HKCUSOFTWARE_KeyValue(key, "host");
            ActDatabaseName = Utilities.HKCUSOFTWARE_KeyValue(key, "database");
            WebAPIUrl = Utilities.HKCUSOFTWARE_KeyValue(key, "WebAPIURL");
            string password = Utilities.HKCUSOFTWARE_KeyValue(key, "password");
            if (!string.IsNullOrEmpty(password))
            {
                var security = new Act.Security.Cryptography.Security();
                Act.Security.Cryptography.DebugHelper.InitDebugSession(ref security);
                Password = security.Decrypt(password);
            }
            bool isDefault;
            IsPrimary = bool.TryParse(Utilities.HKCUSOFTWARE_KeyValue(key, "default"), out isDefault) && isDefault;
        }

        public string KeyId { get; }

        public string User { get; }

        public string Password { get; }

        public string Host { get; }

        public string ActDatabaseName { get; }

        public string WebAPIUrl { get; }

        public bool IsPrimary { get; }

        public _BearerToken BearerToken { get; set; }

        public bool IsInitialized() => !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(ActDatabaseName) && !string.IsNullOrEmpty(WebAPIUrl);

        /// <summary>The numbered address-book keys under HKCU\SOFTWARE\prefix, in number order.</summary>
        public static string[] GetConfiguredDatabases(string prefix)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + prefix.Replace(@"\\", @"\")))
            {
                int n;
                return key == null ? new string[0] : key.GetSubKeyNames().Where(k => int.TryParse(k, out n)).OrderBy(int.Parse).ToArray();
            }
        }

        /// <summary>The address book whose "default" value is true, or null.</summary>
        public static string GetDefaultDb(string prefix)
        {
            bool isDefault;
            return GetConfiguredDatabases(prefix).FirstOrDefault(k =>
                bool.TryParse(Utilities.HKCUSOFTWARE_KeyValue(prefix + @"\" + k, "default"), out isDefault) && isDefault);
        }
    }
}
