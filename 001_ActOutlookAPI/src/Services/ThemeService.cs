using Microsoft.Win32;

using System;
using System.Windows.Forms;

using Exception = System.Exception;

namespace Act.Outlook.API.Services
{
    /// <summary>
    /// This service monitors Outlook's theme.
    /// </summary>
    public class ThemeService : IThemeService, IDisposable
    {
        #region Private member variables

        /// <summary>
        /// A Windows Forms timer ticks through the message loop of the thread that created it, so
        /// this service must be built on a UI thread for polling to happen.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Starts at 0, which Themes maps to White. The first read in the constructor counts as a
        /// change, but no handler can be attached yet.
        /// </summary>
        private int _currentTheme;

        /// <summary>
        /// In milliseconds 5 seconds. we have to poll because there
        /// isn't any other way (that I know of) to monitor Outlook's
        /// theme settings.
        /// The change occurs in a registry setting in HKCU.
        /// SOFTWARE\Microsoft\Office\16.0\Common\UI Theme
        /// </summary>
        private const int POLL_INTERVAL = 5000;

        /// <summary>
        /// This lets us know if window 10 is set to use dark mode
        /// </summary>
        private const string PersonalizeRegKey = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

        /// <summary>
        /// This is the HKCU office version for Outlook we use this to locate the UI theme
        /// </summary>
        private const string UIThemeRegKey = @"SOFTWARE\\Microsoft\\Office\\{0}.0\\Common";

        /// <summary>
        /// This is the HKCR office app version key for Outlook - we use this to find the version.
        /// </summary>
        private const string OfficeAppRegKey = @"Outlook.Application";

        /// <summary>
        /// This is the value in the personalize key for windows 10.  If it's value is 0 it is using "dark mode."
        /// </summary>
        private const string AppUseLightValue = "AppsUseLightTheme";

        /// <summary>
        /// This is the version for the office app
        /// </summary>
        private const string OfficeVerKey = @"CurVer";

        /// <summary>
        /// This is the UI theme value. If it doesn't exist no specific theme is set.
        /// </summary>
        private const string OutLookThemeValue = "UI Theme";

        #endregion

        #region Public properties

        /// <summary>
        /// Computed on every read. For theme 6 the result follows Windows light mode, so it can
        /// change while polling, which compares only the Outlook value, raises nothing.
        /// </summary>
        public string CurrentTheme => GetThemeName(_currentTheme);

        #endregion

        #region IDispose

        /// <summary>
        /// IDispose
        /// </summary>
        public void Dispose()
        {
            if (_timer == null)
                return;

            // Unhooking and nulling the timer makes a second Dispose return early.
            _timer.Tick -= _timer_Tick;
            _timer?.Dispose();
            _timer = null;
        }

        #endregion

        #region Public events

        public event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        #endregion

        #region Public methods

        public void RefreshTheme()
        {
            var eventHandler = ThemeChanged;
            // Raised with the same name as prior and current, so handlers reapply the current
            // theme without a real change.
            eventHandler?.Invoke(this, new ThemeChangedEventArgs(CurrentTheme, CurrentTheme));
        }

        #endregion

        /// <summary>
        /// Constructor.  initializes the timer and begins polling the theme
        /// </summary>
        public ThemeService()
        {
            _timer = new Timer { Interval = POLL_INTERVAL };
            _timer.Tick += _timer_Tick;
            // Ticks go through the message loop, so none can run before the constructor finishes
            // its first read below.
            _timer.Start();

            GetActiveTheme();
        }

        /// <summary>
        /// Timer tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            GetActiveTheme();
        }

        /// <summary>
        /// This returns 'true' if Windows 10 is using light mode
        /// </summary>
        private bool IsLightMode()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(PersonalizeRegKey))
            {
                // A missing Personalize key counts as light mode, while a key without the value
                // counts as dark.
                if (key == null)
                    return true;

                var value = key.GetValue(AppUseLightValue);
                if (value == null)
                    return false;

                // Unboxed as int, so the value must be stored as a DWORD.
                return (int)value == 1;
            }
        }

        /// <summary>
        /// This gets the current Outlook version as 11, 12, 13, 14, 15, 16, etc.  This is
        /// done just by parsing the CurVer key in the HKCR registry for Outlook.Application.
        ///
        /// Brute force if the value doesn't exist return 16
        /// </summary>
        private static string GetOutlookVersion()
        {
            try
            {
                // Reads the default value of HKCR\Outlook.Application\CurVer. Missing keys or any
                // exception fall back to "16".
                using (var outlook = Registry.ClassesRoot.OpenSubKey(OfficeAppRegKey))
                {
                    if (outlook != null)
                    {
                        using (var ver = outlook.OpenSubKey(OfficeVerKey))
                        {
                            if (ver == null)
                                return "16";

                            var val = ver.GetValue(string.Empty);
                            if (val != null)
                            {
                                // Keeps the text after the last dot, so "Outlook.Application.16"
                                // gives "16". With no dot, LastIndexOf returns -1 and the whole
                                // string is kept.
                                var text = val.ToString();
                                // this value looks like "Outlook.Application.16" or "Outlook.Application.15"

                                return text.Substring(text.LastIndexOf(".", StringComparison.Ordinal) + 1);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore - just return 16.
            }

            return "16";
        }

        /// <summary>
        /// This method gets the active theme.  Using the HKCU registry it gets the value
        /// that represents a specific theme.  If the value isn't found
        /// it is assumed that the Ribbon (which is being hosted in Office Process)
        /// will take care of whatever "Theme" is presented.
        /// </summary>
        private void GetActiveTheme()
        {
            // The version fills the {0} in the key, so "16" selects the Office 16.0 Common key.
            var ver = GetOutlookVersion();

            // A missing key or value returns without touching _currentTheme, so the last theme
            // seen is kept.
            using (var key = Registry.CurrentUser.OpenSubKey(string.Format(UIThemeRegKey, ver)))
            {
                // nothing
                if (key == null)
                    return;

                var value = key.GetValue(OutLookThemeValue);   // the value doesn't exist if they "Always use" the current theme.  This is similar to WPF.

                // no specific theme for outlook (e.g. the settings are "Always Use")
                if (value == null)
                    return;

                // Unboxed as int, so the value must be stored as a DWORD.
                var theme = (int)value;

                // no change
                if (theme == _currentTheme)
                    return;

                // change happened
                var previousTheme = _currentTheme;
                // The old id is kept so the event can report both names.
                _currentTheme = theme;

                var eventHandler = ThemeChanged;
                eventHandler?.Invoke(this, new ThemeChangedEventArgs(GetThemeName(previousTheme), GetThemeName(_currentTheme)));
            }
        }

        private string GetThemeName(int themeId)
        {
            // Reads the registry on every call, once for each name in an event.
            return Themes.GetThemeName(themeId, IsLightMode());
        }
    }
}
