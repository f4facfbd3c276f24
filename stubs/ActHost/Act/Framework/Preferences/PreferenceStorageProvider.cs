// Stand-in for the CRM SDK's preference storage: where the logged-on user's preference file lives (the values stay in memory).
using System.IO;

namespace Act.Framework.Preferences
{
    public class PreferenceStorageProvider
    {
        private readonly ActFramework framework;

        internal PreferenceStorageProvider(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The user's preference file, in a folder per database and user under the temp folder; the folder is made as the host's log-on makes it.</summary>
        public string GetPreferenceFilePath()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ActHost", framework.Store.Name + "-preferences", framework.CurrentUser.UserLogOn);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "Preferences.xml");
        }
    }
}
