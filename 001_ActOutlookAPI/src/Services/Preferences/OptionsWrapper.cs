/*
 * Turns the raw preference entries of a database into typed settings for e-mail history recording.
 * Each key property builds a preference name, most of them prefixed with the current user's
 * upper-cased id. Each typed property passes its key to one of the As… helpers. The helper looks
 * the key up in the database's preference dictionary and converts the stored value to a bool, enum
 * or date, with a default when the key is missing. The lookup happens on every access except for
 * the initial setup date, which is cached in a static field shared by all instances.
 */
using System;

using Act.Outlook.API.Services.Activities;
using Act.Outlook.API.Services.Database;
using Act.WebAPI;
using Act.WebAPI.Contracts;

namespace Act.Outlook.API.Services.Preferences
{
    /// <summary>
    /// Provide actual meaning behind preference keys.
    /// </summary>
    public class OptionsWrapper
    {
        /// <summary>
        /// DateTime.MaxValue marks "not loaded yet"; being static, the cached date is shared by
        /// every instance and every database for the life of the process.
        /// </summary>
        static DateTime _prefsInitialDate = DateTime.MaxValue;
        /// <summary>
        /// Resolved once, when the type is first used, from the service container.
        /// </summary>
        static ILogSupport _log = ServiceContainer.Current.Get<ILogSupport>();

        private ActDatabase _database;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="database">Outlook's database object.</param>
        public OptionsWrapper(ActDatabase database)
        {
            _database = database;
        }

        #region OUTLOOK HISTORY OPTIONS

        /// <summary>
        /// Per-user keys: with a user id of "ab12" this yields "AB12_EMAIL/ACTEMAIL/HISTORYOPTION",
        /// matching the upper-cased names PreferenceService uses as dictionary keys.
        /// </summary>
        public string HistoryOptionKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYOPTION";
        public string SentHistoryIsPrivateKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYPRIVATE";
        /// <summary>
        /// These two keys and AttachUserEmailsKey carry no user prefix, so one value applies to all
        /// users.
        /// </summary>
        public string AllowUserAttachmentsKey => "ALLOW_USER_EMAIL_ATTACHMENTS";
        public string AllowEmailAttachmentKey => "ALLOW_EMAIL_ATTACHMENTS";
        public string SentHistoryExcludeMyRecordKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYSENDEXCLUDEMYRECORD";

        public string HistoryIncomingOptionKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYINCOMINGOPTION";
        public string HistoryRecievedPrivateKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYRECEIVEPRIVATE";
        public string InitialOutlookSetupKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/INITIALOUTLOOKSETUPDATE";

        public string HistoryAttachOptionKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYATTACHOPTION";
        public string HistoryAttachPrivateKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYATTACHPRIVATE";
        public string HistoryAttachContactTypeKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYATTACHCONTACTTYPE";
        public string HistoryCreateContactsKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYATTACHCREATECONTACTS";
        public string HistoryAttachMyRecordKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYATTACHADDMYRECORD";

        public string InvitationCreateActivityKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/INVITATIONCREATEACTIVITY";

        public string NotifyUnmatchedContactsKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/HISTORYNOTIFYOFUNMATCHEDCONTACTS";

        public string ExcludeOutlookSearchPrefKey => $"{CurrentUserId}_EMAIL/ACTEMAIL/EXCLUDEEXCHANGEGROUPSEARCH";
        public bool   ExcludeExchangeGroupSearch => AsBool(ExcludeOutlookSearchPrefKey);

        public string AttachUserEmailsKey => "EMAIL/ACTEMAIL/HISTORYOPTION";
        public bool AllowUserToUserHistoryAttachments => AsBool(AttachUserEmailsKey);
        public bool AdminAllowAttachUsers             => AsBool(AllowUserAttachmentsKey);
        public bool AdminAllowEmailAttachments        => AsBool(AllowEmailAttachmentKey);

        #endregion OUTLOOK HISTORY OPTIONS

        public AppointmentEditCreateOption AppointmentEditCreateOptions => AsActivityRecordOptions(this.InvitationCreateActivityKey);
        public  HistoryEmailRecordingOption SentHistoryType             => AsHistoryEmailRecordingOption(this.HistoryOptionKey);
        public  bool                        SentHistoryIsPrivate        => AsBool(this.SentHistoryIsPrivateKey);
        public  bool                        SentExcludeMyRecord         => AsBool(this.SentHistoryExcludeMyRecordKey);

        public HistoryEmailRecordingOption   ReceivedEmailHistoryType => AsHistoryEmailRecordingOption(this.HistoryIncomingOptionKey);
        public bool                          ReceivedHistoryIsPrivate => AsBool(this.HistoryRecievedPrivateKey);
        public DateTime                      InitialPrefSetupdate     => AsHistoryPrefsInitalDate(this.InitialOutlookSetupKey);

        public HistoryEmailRecordingOption   HistoryType                 => AsHistoryEmailRecordingOption(this.HistoryAttachOptionKey);
        public bool                          HistoryAttachIsPrivate      => AsBool(this.HistoryAttachPrivateKey);
        public HistoryContactsOption         ContactsToBeAttachedType    => AsHistoryContactsOption(this.HistoryAttachContactTypeKey);
        public bool                          CreateMissingContacts       => AsBool(this.HistoryCreateContactsKey);
        public bool                          ExcludeMyRecordForContacts  => AsBool(this.HistoryAttachMyRecordKey);

        public bool                          NotifyNonExistingContacts   => AsBool(this.NotifyUnmatchedContactsKey);

        private string CurrentUserId
        {
            get
            {
                // Either Users or CurrentUserInfo being null gives null here, which the check
                // below turns into an empty string.
                string result = _database.Users?.CurrentUserInfo?.Id;

                // This should never happen
                if (string.IsNullOrEmpty(result))
                {
                    _log.LogDebug($"CurrentUserId Accessed while null or empty.");

                    result = String.Empty;
                }

                // With an empty id every per-user key starts with "_", e.g.
                // "_EMAIL/ACTEMAIL/HISTORYOPTION", and will normally miss.
                return result.ToUpper();
            }
        }

        private DateTime AsHistoryPrefsInitalDate(string optionKey)
        {
            IPreferenceService preferenceService = _database.Preferences;

            _log.LogDebug($"AsHistoryPrefsInitalDate * {optionKey}");
            try
            {
                // The date is read at most once: a missing key leaves MaxValue, so the next call
                // tries again. An unparsable value makes TryParse write DateTime.MinValue, which
                // is then kept for good.
                if (_prefsInitialDate == DateTime.MaxValue)
                {
                    // The only caller passes InitialOutlookSetupKey as optionKey, so the existence
                    // check and the lookup below refer to the same entry.
                    if (preferenceService.Preferences.ContainsKey(InitialOutlookSetupKey))
                    {
                        DateTime.TryParse(preferenceService.Preferences[optionKey].Value.ToString(), out _prefsInitialDate);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogDebug($"AsHistoryPrefsInitalDate * failed {ex.Message}");
            }

            return _prefsInitialDate;
        }

        private AppointmentEditCreateOption AsActivityRecordOptions (string optionKey)
        {
            _log.BeginMethod("HistoryRecordingOptions", "AsActivityRecordOptions");
            IPreferenceService preferenceService = _database.Preferences;

            // The initial value is always overwritten by TryParse. A missing key parses "1" as the
            // enum's numeric value 1. An unparsable stored string gives the enum's zero value.
            AppointmentEditCreateOption result = AppointmentEditCreateOption.EditAndCreate; // defaulted to this + setting to 1
            string setDefault = "1";

            // Unlike the sibling helpers, nothing here is caught, so an exception from the lookup
            // reaches the property's caller.
            if (preferenceService.Preferences .ContainsKey(optionKey))
            {
                setDefault = preferenceService.Preferences[optionKey].Value.ToString();
            }

            Enum.TryParse<AppointmentEditCreateOption> (setDefault, ignoreCase: true, out result);

            _log.EndMethod("HistoryRecordingOptions", "AsActivityRecordOptions");

            return result;
        }

        private HistoryEmailRecordingOption AsHistoryEmailRecordingOption(string optionKey)
        {
            IPreferenceService preferenceService = _database.Preferences;

            _log.LogDebug($"AsHistoryEmailRecordingOption * {optionKey}");
            // Invalid survives only if an exception occurs before TryParse. A missing key parses
            // an empty string, which fails and yields the enum's zero value.
            HistoryEmailRecordingOption result = HistoryEmailRecordingOption.Invalid;

            try
            {
                string setDefault = String.Empty;
                if (preferenceService.Preferences.ContainsKey(optionKey))
                {
                   setDefault = preferenceService.Preferences[optionKey].Value.ToString();
                }

                Enum.TryParse<HistoryEmailRecordingOption>(setDefault, ignoreCase: true, out result);

                _log.LogDebug($"AsHistoryEmailRecordingOption * result {result.ToString()}");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"AsHistoryEmailRecordingOption * failed {ex.Message}");
            }

            return result;
        }

        private HistoryContactsOption AsHistoryContactsOption(string optionKey)
        {
            IPreferenceService preferenceService = _database.Preferences;

            _log.LogDebug($"AsHistoryContactsOption * {optionKey}");
            // From is kept when the key is missing. The TryParse call is reached only for a
            // present key, and if the stored text does not parse, result becomes the zero value.
            HistoryContactsOption result = HistoryContactsOption.From;
            try
            {
                if (preferenceService.Preferences.ContainsKey(optionKey))
                {
                    string setDefault = preferenceService.Preferences[optionKey].Value.ToString();
                    Enum.TryParse( setDefault, ignoreCase: true, out result);
                }
                _log.LogDebug($"AsHistoryContactsOption * result {result.ToString()}");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"AsHistoryContactsOption * failed {ex.Message}");
            }

            return result;
        }

        private bool AsBool(string optionKey)
        {
            _log.LogDebug($"AsBool * {optionKey}");
            IPreferenceService preferenceService = _database.Preferences;

            var result = false;
            try
            {
                if (preferenceService.Preferences.ContainsKey(optionKey))
                {
                     // Only a value whose text is "true" in any case counts: "1", "yes" or a
                     // missing key all give false. A null Value throws, and the catch below leaves
                     // false.
                     result = preferenceService.Preferences[optionKey].Value.ToString().ToUpper() == "TRUE";
                }
                _log.LogDebug($"AsBool * result {result.ToString().ToUpper()}");
            }
            catch (Exception ex)
            {
                _log.LogDebug($"AsBool * failed {ex.Message}");
            }

            return result;
        }
    }
}
