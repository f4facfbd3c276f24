using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This is a service that is used to save metadata settings that control how
    /// the application functions.  Since there aren't a lot of settings to maintain
    /// a simple left-right settings might be sufficient.  And we are only using fairly
    /// simple types, at least for aggregation of the type -- these settings objects can
    /// be more complex and still be saved.
    /// </summary>
    public class SettingsService : DynamicObject, ISettingsService
    {
        #region Private member variables

        /// <summary>
        /// Every value is held as a string. Set stores ToString(), and Get converts back on read.
        /// </summary>
        private Dictionary<string, string> _settings = new Dictionary<string, string>();

        /// <summary>
        /// Filename
        /// </summary>
        private const string Filename = "Act.Outlook.Settings.xml";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsService() => LoadSettings();

        /// <summary>
        /// This gets a setting value stored in the app settings
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Get<T>(string key, T defaultValue)
        {

            // A missing key and an empty value both return the default, so a null passed to Set
            // reads back as the default.
            if (!_settings.TryGetValue(key, out var value))
                return defaultValue;

            if (string.IsNullOrEmpty(value))
                return defaultValue;

            // Works only for IConvertible types. For example, "5" read as int gives 5, and "True",
            // which is what bool.ToString produces, read as bool gives true.
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public void Set<T>(string key, T value)
        {
            if (value == null)
            {
                _settings[key] = string.Empty;
                return;
            }

            // Set changes memory only. Nothing is persisted until SaveSettings.
            _settings[key] = value.ToString();
        }

        public event EventHandler SettingsChanged;

        /// <summary>
        /// Save settings
        /// </summary>
        public void SaveSettings()
        {
            // The dictionary is flattened into Setting key/value pairs because XmlSerializer
            // cannot serialise a Dictionary.
            var list = new List<KeyValuePair<string, string>>();
            foreach (var key in _settings.Keys)
                list.Add(new KeyValuePair<string, string> { Key = key, Value = _settings[key]});

            XmlSerializerUtil.Serialize(FilePath, list);
            // SettingsChanged is raised only after a save, never on Set.
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        private string FilePath => Path.Combine(PathProvider.RootFolder(), Filename);

        public void LoadSettings()
        {
            // With no file, the defaults are saved and that creates the file, so this branch runs
            // only on first use or after the file is removed.
            if (!File.Exists(FilePath))
            {
                this._settings.Clear();
                InitDefaultSettings();
            }
            else
            {
                var list = XmlSerializerUtil.Deserialize<List<KeyValuePair<string, string>>>(FilePath);
                if (list != null)
                {
                    // Entries with a null key are dropped, and a repeated key keeps its last
                    // value.
                    _settings.Clear();
                    foreach (var kvp in list)
                    {
                        if (kvp.Key is null)
                            continue;

                        _settings[kvp.Key] = kvp.Value;
                    }
                }
                else
                {
                    // A file that deserialises to null is replaced on disk by the defaults.
                    this._settings = new Dictionary<string, string>();
                    InitDefaultSettings();
                }
            }
        }

        /// <summary>
        /// If the settings file hasn't been set then just initialize some minium
        /// settings.
        /// </summary>
        private void InitDefaultSettings()
        {
            // default the call link to use the win10 comment (although this was
            // available before win 10 the call link will still work - just need
            // the default for it to be the same as before.  Now it works with
            // win 10 family.
            Set("CallLinkFormat", "tel:{0}");

            // persist them to disk now.
            SaveSettings();
        }
    }
}
