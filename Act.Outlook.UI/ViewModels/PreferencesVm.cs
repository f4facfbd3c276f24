namespace Act.Outlook.UI.ViewModels
{
    using Act.Outlook.API.Services.Activities;
    using Act.Outlook.API.Services.Preferences;

    /// <summary>
    /// The e-mail history and appointment preferences of the primary database, as the user edits them; the changes are
    /// the preferences whose values differ from the ones read.
    /// </summary>
    public class PreferencesVm
    {
        private readonly OptionsWrapper _options;

        public PreferencesVm(OptionsWrapper options)
        {
            _options = options;
            SentHistoryType = options.SentHistoryType;
            SentHistoryIsPrivate = options.SentHistoryIsPrivate;
            ReceivedEmailHistoryType = options.ReceivedEmailHistoryType;
            ReceivedHistoryIsPrivate = options.ReceivedHistoryIsPrivate;
            HistoryType = options.HistoryType;
            HistoryAttachIsPrivate = options.HistoryAttachIsPrivate;
            ContactsToBeAttachedType = options.ContactsToBeAttachedType;
            CreateMissingContacts = options.CreateMissingContacts;
            AppointmentEditCreateOptions = options.AppointmentEditCreateOptions;
        }

        public HistoryRecordingLookup HistoryOptions { get; } = new HistoryRecordingLookup();

        public HistoryContactOptions ContactOptions { get; } = new HistoryContactOptions();

        public ActivityRecordingOptions AppointmentOptions { get; } = new ActivityRecordingOptions();

        public HistoryEmailRecordingOption SentHistoryType { get; set; }

        public bool SentHistoryIsPrivate { get; set; }

        public HistoryEmailRecordingOption ReceivedEmailHistoryType { get; set; }

        public bool ReceivedHistoryIsPrivate { get; set; }

        public HistoryEmailRecordingOption HistoryType { get; set; }

        public bool HistoryAttachIsPrivate { get; set; }

        public HistoryContactsOption ContactsToBeAttachedType { get; set; }

        public bool CreateMissingContacts { get; set; }

        public AppointmentEditCreateOption AppointmentEditCreateOptions { get; set; }

        /// <summary>
        /// The preferences the user changed, under the keys the options are read from
        /// </summary>
        public SystemPreferenceList ChangedPreferences
        {
            get
            {
                var changes = new SystemPreferenceList();
                changes.AddIfChanged(_options.HistoryOptionKey, SentHistoryType, _options.SentHistoryType);
                changes.AddIfChanged(_options.SentHistoryIsPrivateKey, SentHistoryIsPrivate, _options.SentHistoryIsPrivate);
                changes.AddIfChanged(_options.HistoryIncomingOptionKey, ReceivedEmailHistoryType, _options.ReceivedEmailHistoryType);
                changes.AddIfChanged(_options.HistoryRecievedPrivateKey, ReceivedHistoryIsPrivate, _options.ReceivedHistoryIsPrivate);
                changes.AddIfChanged(_options.HistoryAttachOptionKey, HistoryType, _options.HistoryType);
                changes.AddIfChanged(_options.HistoryAttachPrivateKey, HistoryAttachIsPrivate, _options.HistoryAttachIsPrivate);
                changes.AddIfChanged(_options.HistoryAttachContactTypeKey, ContactsToBeAttachedType, _options.ContactsToBeAttachedType);
                changes.AddIfChanged(_options.HistoryCreateContactsKey, CreateMissingContacts, _options.CreateMissingContacts);
                changes.AddIfChanged(_options.InvitationCreateActivityKey, AppointmentEditCreateOptions, _options.AppointmentEditCreateOptions);
                return changes;
            }
        }
    }
}
