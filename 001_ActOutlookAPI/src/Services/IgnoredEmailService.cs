using System.Collections.Generic;
using System.IO;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This service maintains a persistent list of email addresses that we want to ignore.
    /// They will not be attached, nor will we need to check them for attachment.
    ///
    /// This will typically be used with user info, like the current user, secretaries, etc.
    /// </summary>
    public class IgnoredEmailService : IIgnoredEmailService
    {
        #region Private member variables

        /// <summary>
        /// Addresses are stored lower-cased and the set compares case-sensitively, so every lookup
        /// must lower-case first.
        /// </summary>
        private HashSet<string> _ignoredEmails;

        private const string Filename = "IgnoredEmails.xml";

        #endregion

        #region Public methods

        /// <summary>
        /// Determines if an email address is ignored.
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <returns></returns>
        public bool IsIgnored(string emailAddress)
        {
            // emailAddress must not be null.
            var email = emailAddress.ToLower();
            return this._ignoredEmails.Contains(email);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IgnoredEmailService()
        {
            _ignoredEmails = new HashSet<string>();
            // LoadIgnoredEmails replaces this set. A null result from the file leaves an empty
            // set.
            LoadIgnoredEmails();
        }

        /// <summary>
        /// Adds an email address to the ignored list
        /// </summary>
        /// <param name="emailAddress"></param>
        public void Ignore(string emailAddress)
        {
            var email = emailAddress.ToLower();

            // An address already present returns early so the file is not rewritten for no change.
            if (this._ignoredEmails.Contains(email))
                return;

            _ignoredEmails.Add(email);
            // Every change is written to disk at once. There is no batching.
            Save();
        }

        /// <summary>
        /// Removes an email address from the ignored list.
        /// </summary>
        /// <param name="emailAddress"></param>
        public void Unignore(string emailAddress)
        {
            var email = emailAddress.ToLower();
            if (!this._ignoredEmails.Contains(email))
                return;

            _ignoredEmails.Remove(email);
            Save();
        }

        #endregion

        #region Private methods

        private string FilePath => Path.Combine(PathProvider.RootFolder(), Filename);

        private void LoadIgnoredEmails()
        {
            this._ignoredEmails = XmlSerializerUtil.Deserialize<HashSet<string>>(FilePath) ?? new HashSet<string>();
        }

        private void Save()
        {
            XmlSerializerUtil.Serialize(FilePath, _ignoredEmails);
        }

        #endregion
    }
}
