/*
 * Keeps an in-memory copy of the server's preferences and writes changes back through the web API.
 * LoadPreferences fetches all preferences and re-keys them by upper-cased, trimmed name. It then
 * calls SetRecordingOptions, which reads the sent-history settings through OptionsWrapper into two
 * fields and raises OnPreferencesChanged. SetPreferences walks a list of key/value changes: names
 * already in the dictionary get a PUT and new ones a POST. Each success updates the dictionary,
 * and the outcomes come back grouped by status. Lookups must use upper-cased keys to hit loaded
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Act.WebAPI;
using Act.WebAPI.Contracts;
using Act.WebAPI.Repository;

using Act.Outlook.API.Services.Database;

namespace Act.Outlook.API.Services.Preferences
{

    public class PreferenceChangedEventArgs : EventArgs
    {
        public string PreferenceKey { get; set; }
        public string Value { get; set; }
    }

    public class PreferenceService : IPreferenceService
    {
        ILogSupport _logSupport;
        IApiClient  _apiClient;

        /// <summary>
        /// Both fields are filled by SetRecordingOptions and can also be overwritten through the
        /// public properties below.
        /// </summary>
        bool _isPrivate;
        int  _sendOptions;

        const string TypeName = "PreferenceService";

        public event EventHandler<PreferenceChangedEventArgs> OnPreferencesChanged;
        private void PreferenceChanged(string key, string value)
        {
            this.OnPreferencesChanged?.Invoke( this,
                                               new PreferenceChangedEventArgs()
                                               {
                                                   PreferenceKey = key,
                                                   Value = value
                                               }
                                             );
        }

        /// <summary>
        /// Holds the sent-history option as its enum's integer value, cast in SetRecordingOptions.
        /// </summary>
        public int HistoryRecordOption
        {
            get { return _sendOptions; }
            set { _sendOptions = value; }
        }

        public bool IsHistoryPrivate
        {
            get { return _isPrivate;   }
            set { _isPrivate = value; }
        }

        /// <summary>
        /// Replaced as a whole by LoadPreferences; the default comparer is case-sensitive, so keys
        /// must be upper-cased and trimmed by the caller.
        /// </summary>
        public Dictionary<String, Preference> Preferences { get; private set; } = new Dictionary<string, Preference>();

        public PreferenceService(IApiClient client, ILogSupport logSupport)
        {
            _logSupport = logSupport;
            _apiClient  = client;
        }

        public async Task<bool> LoadPreferences()
        {
            Boolean success = false;
            _logSupport.BeginMethod(TypeName, nameof(LoadPreferences));

            try
            {
                var preferencesResponse = await _apiClient.PreferencesGetAsync(null, System.Threading.CancellationToken.None).ConfigureAwait(false);

                // Two names that differ only in case or outer spaces ("Foo" and "FOO ") collide.
                // ToDictionary then throws, the catch logs it, the method returns false and the
                // old dictionary is kept.
                this.Preferences = preferencesResponse.Result.ToDictionary(p => p.Name.ToUpper().Trim(), p => p); // Lookup(case insensitive)

                success = true;

                // This runs after success is set, so if it throws, the error is logged but
                // LoadPreferences still returns true.
                SetRecordingOptions();
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, nameof(LoadPreferences));
            }

            _logSupport.EndMethod(TypeName, nameof(LoadPreferences));

            return success;
        }

        public void SetRecordingOptions()
        {
            // Options are read through the primary database's preference service, not directly
            // from this instance's dictionary.
            OptionsWrapper opts = new OptionsWrapper(ServiceContainer.Current.Get<IActDatabaseService>().PrimaryDatabase);
            _isPrivate   = opts.SentHistoryIsPrivate;
            _sendOptions = (int)opts.SentHistoryType;

            // Raised once with empty key and value, not once per changed preference.
            this.PreferenceChanged("", "");
        }

        /* Set preferences on the server */
        public async Task<Dictionary<string, SystemPreferenceList>> SetPreferences(SystemPreferenceList setPreferences)
        {
            _logSupport.BeginMethod(TypeName, nameof(SetPreferences));
            var changeSummary = new Dictionary<String, SystemPreferenceList>();

            try
            {
                _logSupport.LogDebug("(" + string.Join(", ", setPreferences.Select(np => np.Key)));

                foreach (SystemPreference chgPreference in setPreferences)
                {
                    Preference preference = new Preference();

                    // The key is used exactly as given. Since loaded keys are upper-cased and
                    // trimmed, a mixed-case key misses here and takes the POST path.
                    if (this.Preferences.TryGetValue(chgPreference.Key, out preference)) // exists?
                    {
                        // The cached object is changed before the request, so its new value stays
                        // in memory even when the PUT is recorded as FAILED.
                        preference.Value = chgPreference.Value;

                        _logSupport.LogDebug(string.Format("PreferencesPutAsync({0} [{1}])", preference.Name, preference.Value));

                        var preferencesResponse = await _apiClient.PreferencesPutAsync(preference.Id,
                                                                                       preference,
                                                                                       System.Threading.CancellationToken.None).ConfigureAwait(false);

                        // Only 200 OK counts as success; any other status, 201 and 204 included,
                        // is summarised as FAILED.
                        if (preferencesResponse.StatusCode == HttpStatusCode.OK)
                        {
                            _logSupport.LogDebug(string.Format("preferencesResponse.StatusCode {0} - Id {1}", preferencesResponse.StatusCode, preferencesResponse.Result.Id));

                            this.AddToChangeSummary(changeSummary, "EDITED", chgPreference);
                            this.Preferences[preference.Name] = preference;
                        }
                        else
                        {
                            _logSupport.LogDebug(string.Format("preferencesResponse.StatusCode {0}", preferencesResponse.StatusCode));

                            this.AddToChangeSummary(changeSummary, "FAILED", chgPreference);
                        }
                    }
                    else
                    {
                        _logSupport.LogDebug(string.Format("Preference {0} NOT found - adding", chgPreference.Key));

                        preference = new Preference
                        {
                            Name = chgPreference.Key, Value = chgPreference.Value
                        };

                        _logSupport.LogDebug(string.Format("PreferencesPostAsync({0}/{1})", preference.Name, preference.Value));
                        var preferencesResponse = await _apiClient.PreferencesPostAsync(preference, System.Threading.CancellationToken.None).ConfigureAwait(false);

                        if (preferencesResponse.StatusCode == HttpStatusCode.OK)
                        {
                            _logSupport.LogDebug(string.Format("preferencesResponse.StatusCode {0} - Id {1}", preferencesResponse.StatusCode, preferencesResponse.Result.Id));

                            this.AddToChangeSummary(changeSummary, "ADDED", chgPreference);
                            // Add throws if the name is already present, for example when the same
                            // new key appears twice in one list. The catch below then ends the
                            // loop early.
                            this.Preferences.Add(preference.Name, preference);
                        }
                        else
                        {
                            _logSupport.LogDebug(string.Format("preferencesResponse.StatusCode {0}", preferencesResponse.StatusCode));

                            this.AddToChangeSummary(changeSummary, "FAILED", chgPreference);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logSupport.LogError(ex, nameof(SetPreferences));
            }

            _logSupport.EndMethod(TypeName, nameof(SetPreferences));

            // Keys are "EDITED", "ADDED" or "FAILED". For example, two good edits and one rejected
            // post give {"EDITED": [a, b], "FAILED": [c]}.
            return changeSummary;
        }

        private void AddToChangeSummary(Dictionary<string, SystemPreferenceList> changeSummary,
                                        string                                   statusMessage,
                                        SystemPreference                         systemPreference)
        {
            _logSupport.BeginMethod(TypeName, nameof(AddToChangeSummary));
            _logSupport.LogDebug(string.Format("category {0} preference {1}/{2}", statusMessage, systemPreference.Key, systemPreference.Value));

            SystemPreferenceList upliftedPreferences = new SystemPreferenceList();

            // TryGetValue replaces the list created above; when the status exists, its list is
            // extended in place inside the summary.
            if (changeSummary.TryGetValue(statusMessage, out upliftedPreferences))
            {
                _logSupport.LogDebug(string.Format("category {0} exists adding preference {1}/{2} to list", statusMessage, systemPreference.Key, systemPreference.Value));

                upliftedPreferences.Add(systemPreference);
            }
            else
            {
                _logSupport.LogDebug(string.Format("adding category {0} and creating list with preference {1}/{2}", statusMessage, systemPreference.Key, systemPreference.Value));

                changeSummary.Add(statusMessage, new SystemPreferenceList() { systemPreference });
            }

            _logSupport.EndMethod(TypeName, nameof(AddToChangeSummary));
        }

    }

}
