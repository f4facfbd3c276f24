// Stand-in for the CRM SDK's preference manager: the database's preferences and the current user's.
namespace Act.Framework.Preferences
{
    public class PreferenceManager
    {
        private readonly ActFramework framework;

        internal PreferenceManager(ActFramework framework)
        {
            this.framework = framework;
            UserPreferences = new UserPreferences(framework);
        }

        public UserPreferences UserPreferences { get; }

        public PreferenceStorageProvider PreferenceStorageProvider => new PreferenceStorageProvider(framework);

        /// <summary>A preference of the database, or null.</summary>
        public string GetPreference(string name) => framework.Store.GetPreference(null, name);

        public string GetSecurePreference(string name) => framework.Store.GetPreference(null, name);

        public void SetSecurePreference(string name, string value) => framework.Store.SetPreference(null, name, value);
    }
}
