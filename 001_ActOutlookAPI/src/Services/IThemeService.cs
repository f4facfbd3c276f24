namespace Act.Outlook.API.Services
{
    using System;

    /// <summary>
    /// Theme service interface
    /// </summary>
    public interface IThemeService
    {
        /// <summary>
        /// Occurs when the theme has changed
        /// </summary>
        event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        /// <summary>
        /// Gets the CurrentTheme as a string
        /// </summary>
        string CurrentTheme { get; }

        /// <summary>
        /// Checks if style changed and will update theme if changed
        /// </summary>
        void RefreshTheme();
    }
}
