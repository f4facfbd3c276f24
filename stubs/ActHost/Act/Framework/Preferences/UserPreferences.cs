// Stand-in for the CRM SDK's preferences of the logged-on user, kept as text in the in-memory database.
using System;
using System.Globalization;
using System.Linq;

namespace Act.Framework.Preferences
{
    public class UserPreferences
    {
        private readonly ActFramework framework;

        internal UserPreferences(ActFramework framework)
        {
            this.framework = framework;
        }

        private string User => framework.CurrentUser.UserLogOn;

        public string GetStringValue(string name, string defaultValue) => framework.Store.GetPreference(User, name) ?? defaultValue;

        public void SetStringValue(string name, string value) => framework.Store.SetPreference(User, name, value);

        public int GetIntValue(string name, int defaultValue)
        {
            int value;
            return int.TryParse(framework.Store.GetPreference(User, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public void SetIntValue(string name, int value) => SetStringValue(name, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>A preference of another user, by the user's id (an id that is no user keeps its own preferences).</summary>
        public int GetIntValue(string name, int defaultValue, Guid userId)
        {
            int value;
            return int.TryParse(framework.Store.GetPreference(UserOf(userId), name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public void SetIntValue(string name, int value, Guid userId) => framework.Store.SetPreference(UserOf(userId), name, value.ToString(CultureInfo.InvariantCulture));

        private string UserOf(Guid userId) => framework.Store.Users.FirstOrDefault(u => u.ID == userId)?.UserLogOn ?? userId.ToString();

        public bool GetBoolValue(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(framework.Store.GetPreference(User, name), out value) ? value : defaultValue;
        }

        public void SetBoolValue(string name, bool value) => SetStringValue(name, value.ToString());

        public object GetObjectValue(string name) => framework.Store.GetPreference(User, name);

        /// <summary>A preference of the database rather than of the user.</summary>
        public object AdminGetDBPreference(string name) => framework.Store.GetPreference(null, name);
    }
}
