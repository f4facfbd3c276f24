/*
 * Carries mail account and server settings as plain read/write properties with no validation, so
 * each value is whatever the caller last assigned or its field default of null, 0 or false.
 */
namespace ValroTix.Core
{
    public class MailSettings
    {
        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        private string _serverAddress;
        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        private string _username;
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Decimal accepts fractions and values outside 0 to 65535; nothing here checks the range.
        /// </summary>
        private decimal _port;
        public decimal Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private bool _useSSL;
        public bool UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }

        /// <summary>
        /// UseSSL and UseTLS are independent flags, so both may be true, or both false, at once.
        /// </summary>
        private bool _useTLS;
        public bool UseTLS
        {
            get { return _useTLS; }
            set { _useTLS = value; }
        }

        /// <summary>
        /// Left unset, this holds the enum's zero value.
        /// </summary>
        private EmailType _emailType;
        public EmailType EmailType
        {
            get { return _emailType; }
            set { _emailType = value; }
        }
    }
}
