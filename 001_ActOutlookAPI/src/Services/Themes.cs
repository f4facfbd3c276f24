/*
 * Maps Outlook's numeric UI theme id to one of four label strings, which ThemeService reports in
 * its change events.
 */
namespace Act.Outlook.API.Services
{
    /// <summary>
    /// Outlook themes (Doesn't help if an app developer)
    /// but for label purposes
    /// </summary>
    public static class Themes
    {
        public const string White = "White";
        public const string Black = "Black";
        public const string DarkGray = "DarkGray";
        public const string Colorful = "Colorful";
        public static string GetThemeName(int themeId, bool isLightMode)
        {
            switch (themeId)
            {
                case 5: return White;
                case 3: return DarkGray;
                case 4: return Black;
                // Id 6 follows the Windows app mode: White when light mode is on, otherwise Black.
                case 6: return isLightMode ? White : Black;
                case 7: return Colorful;
                // Any unlisted id, including 0, falls back to White.
                default:
                    return White;
            }
        }
    }
}
