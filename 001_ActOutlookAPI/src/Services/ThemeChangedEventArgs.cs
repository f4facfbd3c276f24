namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This is the class for the theme.  It just contains a property of the prior
    /// theme and the current theme.
    /// </summary>
    public class ThemeChangedEventArgs
    {
        /// <summary>
        /// Prior theme
        /// </summary>
        public string PriorTheme { get; set; }

        /// <summary>
        /// Current theme
        /// </summary>
        public string CurrentTheme { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="priorTheme"></param>
        /// <param name="currentTheme"></param>
        public ThemeChangedEventArgs(string priorTheme, string currentTheme)
        {
            // Both values are names from Themes, not numeric ids. RefreshTheme passes the same
            // name for both.
            PriorTheme = priorTheme;
            CurrentTheme = currentTheme;
        }
    }
}
