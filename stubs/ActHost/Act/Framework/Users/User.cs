// Stand-in for the CRM SDK's database user: log-on name, password, role and own contact record, as the data file lists them.
using System;
using Act.Framework.Contacts;
using Act.Framework.Roles;

namespace Act.Framework.Users
{
    public class User
    {
        internal User(string logOnName, string password, Role role, Guid contactId)
        {
            UserLogOn = logOnName;
            Password = password;
            Role = role;
            ContactID = contactId;
        }

        /// <summary>The framework this copy of the user was handed out by; it reads the user's contact record.</summary>
        internal ActFramework Framework { get; private set; }
        internal string Password { get; }
        internal Guid ContactID { get; }

        public Guid ID { get; internal set; }
        public string UserLogOn { get; }
        public string Name => UserLogOn;
        public string UserName => UserLogOn;
        public Role Role { get; }
        public string DisplayName => Contact?.FullName ?? UserLogOn;

        /// <summary>The user's own contact record ("My Record"), or null.</summary>
        public Contact Contact => Framework?.Contacts.FetchOne<Contact>(ContactID);

        internal User BoundTo(ActFramework framework)
        {
            User copy = (User)MemberwiseClone();
            copy.Framework = framework;
            return copy;
        }

        public override string ToString() => UserLogOn;
    }
}
