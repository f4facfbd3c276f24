namespace Act.Outlook.API.Services
{
    using System;

    /// <summary>
    /// Interface for settings service instance
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Occurs when settings changes
        /// </summary>
        event EventHandler SettingsChanged;

        /// <summary>
        /// Gets the setting key
        /// </summary>
        /// <typeparam name="T">type of value</typeparam>
        /// <param name="key">setting key</param>
        /// <param name="defaultValue">Default value if not found</param>
        /// <returns>settings value or default value</returns>
        T Get<T>(string key, T defaultValue);

        /// <summary>
        /// Set the setting key and value
        /// </summary>
        /// <typeparam name="T">type of value</typeparam>
        /// <param name="key">setting key</param>
        /// <param name="value">Value to set</param>
        void Set<T>(string key, T value);

        /// <summary>
        /// Saves settings to a saved location
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Loads settings from a saved location
        /// </summary>
        void LoadSettings();
    }
}
