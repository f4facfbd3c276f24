using System;

namespace ActMailmerge.Core.Configuration
{
    /// <summary>
    /// One user's e-mail account settings. The password and the tokens are stored as the pages encrypt them. Kept as
    /// JSON, in a file (ConfigManager) or in AWS.
    /// </summary>
    public class ConfigItem
    {
        public string FullName { get; set; }

        public string EmailAddress { get; set; }

        public EmailType EmailType { get; set; }

        public string SMTPServer { get; set; }

        public int Port { get; set; }

        public string SMTPUsername { get; set; }

        public string SMTPPassword { get; set; }

        public bool UseSSL { get; set; }

        public bool UseTLS { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>When the access token runs out.</summary>
        public DateTime ExpiryDate { get; set; }
    }
}
