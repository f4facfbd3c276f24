/*
 * Carries preference changes as string key/value pairs and collects only the values that differ,
 * ready for PreferenceService.SetPreferences.
 */
using System;
using System.Collections.Generic;

namespace Act.Outlook.API.Services.Preferences
{
    public class SystemPreference
    {
        public string Key   { get; set; }
        public string Value { get; set; }

        public SystemPreference(String key, String value)
        {
            this.Key = key;
            this.Value = value;
        }

    }

    public class SystemPreferenceList : List<SystemPreference>
    {
        public void AddIfChanged<T>(string key, T newValue, T oldValue)
        {

            // Uses newValue's Equals, so a null newValue throws; a changed value is stored as its
            // ToString text.
            if (!newValue.Equals(oldValue))
            {
                this.Add(new SystemPreference(key, newValue.ToString()));
            }
        }
    }
}
