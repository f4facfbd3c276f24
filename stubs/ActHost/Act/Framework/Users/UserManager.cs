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

        /// <summary>Adds a user of the database with that role, whose own record is the contact given.</summary>
        public User CreateUser(string logOnName, string password, Act.Framework.Roles.Role role, Contact contact, Status status, bool allowHandheldDeviceSync, bool useAccountingLink)
        {
            if (GetUser(logOnName) != null) throw new ArgumentException("A user named " + logOnName + " already exists.", nameof(logOnName));
            User user = new User(logOnName, password ?? "", role, contact?.ID ?? Guid.Empty) { ID = contact?.ID ?? DataStore.IdOf("User:" + logOnName) };
            user.Status = status;
            user.AllowHandheldDeviceSync = allowHandheldDeviceSync;
            user.UseAccountingLink = useAccountingLink;
            framework.Store.Users.Add(user);
            return user.BoundTo(framework);
        }

        /// <summary>The user's own contact record; for null, the current user's.</summary>
        public Contact GetMyRecord(User user) => (user ?? framework.CurrentUser)?.BoundTo(framework).Contact;
    }
}
