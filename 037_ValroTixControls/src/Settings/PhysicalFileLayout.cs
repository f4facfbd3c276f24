using ValroTix.Common;

namespace ValroTix.Controls
{
    /// <summary>Where the user's own settings of the logged-on database are kept.</summary>
    public static class PhysicalFileLayout
    {
        /// <summary>The name the user's personal settings of the logged-on database are kept under: the database's.</summary>
        public static string GetUserApplicationDataFolder()
        {
            return Launcher.GetWorkingDirectory(Launcher.ActFramework);
        }
    }
}
