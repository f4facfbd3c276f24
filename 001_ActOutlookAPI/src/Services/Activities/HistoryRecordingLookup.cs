/*
 * Lists the four ways an email can be recorded as history, each keyed by its enum name with a
 * localized label. Also gives static helpers that build an options wrapper for the active or the
 * primary database.
 */
using Act.Outlook.API.Services.Preferences;

namespace Act.Outlook.API.Services.Activities
{
    public class HistoryRecordingLookup : System.Collections.Generic.List<LookupOption>
    {
        public HistoryRecordingLookup()
        {
            Add(new LookupOption(HistoryEmailRecordingOption.None.ToString(), Properties.Resources.Preferences_None));
            Add(new LookupOption(HistoryEmailRecordingOption.DateTimeSubject.ToString(), Properties.Resources.Preferences_DateTimeSubject));
            Add(new LookupOption(HistoryEmailRecordingOption.DateTimeSubjectMessage.ToString(), Properties.Resources.Preferencs_DateTimeSubjectMessage));
            Add(new LookupOption(HistoryEmailRecordingOption.EmailAsAttachment.ToString(), Properties.Resources.Preferences_EmailAsAttachment));
        }
    }

    public static class HistoryRecordingOptions
    {
        /// <summary>
        /// Return a new set of preferences base on the current Active Database
        /// </summary>
        public static OptionsWrapper GetActivePreferences()
        {
            // Resolves the database service from the shared container on each call and builds a
            // new wrapper rather than caching one, so the result follows whichever database is
            // active when it is called.
            var databaseplugin = ServiceContainer.Current.Get<IActDatabaseService>();
            return new OptionsWrapper(databaseplugin.ActiveDatabase);
        }

        /// <summary>
        /// Return a new set of preferences base on the Primary Database
        /// </summary>
        public static OptionsWrapper GetPrimaryPreferences()
        {
            var databaseplugin = ServiceContainer.Current.Get<IActDatabaseService>();
            return new OptionsWrapper(databaseplugin.PrimaryDatabase);
        }

        public const string LogSource = "HistoryRecordingOptions";
    }


}
