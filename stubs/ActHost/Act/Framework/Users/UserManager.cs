// Stand-in for the CRM SDK's user manager: the users of the logged-on database.
using System;
using System.Linq;
using Act.Framework.Contacts;

namespace Act.Framework.Users
{
    public class UserManager
    {
        private readonly ActFramework framework;

        internal UserManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public User[] Users => framework.Store.Users.Select(u => u.BoundTo(framework)).ToArray();

        /// <summary>The users who may log on; the stand-in has no inactive users, so these are all users.</summary>
        public User[] ActiveUsers => Users;

        public User[] GetAllUsers() => Users;

        /// <summary>The user of that log-on name, or null.</summary>
        public User GetUser(Guid id) => Users.FirstOrDefault(u => u.ID == id);

        public User GetUser(string logOnName) => Users.FirstOrDefault(u => string.Equals(u.UserLogOn, logOnName, StringComparison.OrdinalIgnoreCase));

        /// <summary>The user's own contact record; for null, the current user's.</summary>
        public Contact GetMyRecord(User user) => (user ?? framework.CurrentUser)?.BoundTo(framework).Contact;
    }
}
