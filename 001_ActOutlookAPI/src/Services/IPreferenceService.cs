namespace Act.Outlook.API.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Act.Outlook.API.Services.Preferences;
    using Act.WebAPI.Contracts;

    /// <summary>
    /// Preference service interface
    /// </summary>
    public interface IPreferenceService
    {
        /// <summary>
        /// Occurs when the preferences have changed
        /// </summary>
        event EventHandler<PreferenceChangedEventArgs> OnPreferencesChanged;

        /// <summary>
        /// Gets the preferences dictionary
        /// </summary>
        Dictionary<string, Preference> Preferences { get; }

        /// <summary>
        /// Gets or sets the preference history option
        /// </summary>
        int HistoryRecordOption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the record option is private
        /// </summary>
        bool IsHistoryPrivate { get; set; }

        /// <summary>
        /// Transforms the record history options preference and sets it to the history record option and private state
        /// </summary>
        void SetRecordingOptions();

        /// <summary>
        /// Refreshes the preferences asynchronously
        /// </summary>
        /// <returns>task and true if successful</returns>
        Task<bool> LoadPreferences();

        /// <summary>
        /// Saves the preferences asynchronously
        /// </summary>
        /// <param name="preferences">Preferences to be saved</param>
        /// <returns>task that returns a dictionary of preference objects</returns>
        Task<Dictionary<string, SystemPreferenceList>> SetPreferences(SystemPreferenceList preferences);
    }
}
