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
        public string LogOnName => UserLogOn;
        public bool UserIsActive => Status == Status.Active;
        public Role Role { get; }
        public string DisplayName
        {
            get { return settings.DisplayName ?? Contact?.FullName ?? UserLogOn; }
            set { settings.DisplayName = value; }
        }

        /// <summary>Settings an administrator gives the user; every copy of the user shares them.</summary>
        private UserSettings settings = new UserSettings();
        public Status Status { get { return settings.Status; } internal set { settings.Status = value; } }
        public bool AllowDelete { get { return settings.AllowDelete; } set { settings.AllowDelete = value; } }
        public bool CanChangePassword { get { return settings.CanChangePassword; } set { settings.CanChangePassword = value; } }
        public bool ManageSyncSubscriptionList { get { return settings.ManageSyncSubscriptionList; } set { settings.ManageSyncSubscriptionList = value; } }
        public bool MustChangePassword { get { return settings.MustChangePassword; } set { settings.MustChangePassword = value; } }
        public bool PasswordExpires { get { return settings.PasswordExpires; } set { settings.PasswordExpires = value; } }
        public bool AllowHandheldDeviceSync { get { return settings.AllowHandheldDeviceSync; } set { settings.AllowHandheldDeviceSync = value; } }
        public bool UseAccountingLink { get { return settings.UseAccountingLink; } set { settings.UseAccountingLink = value; } }

        /// <summary>Gives the user a right beyond those of the role.</summary>
        public void AddPermission(Act.Framework.Features.Feature feature) => settings.Permissions.Add(feature.Name);

        public void RemovePermission(Act.Framework.Features.Feature feature) => settings.Permissions.Remove(feature.Name);

        /// <summary>Whether the user holds the right, by the role or given to the user.</summary>
        public bool HasPermission(Act.Framework.Features.Feature feature) => settings.Permissions.Contains(feature.Name) || Role.CanI(feature);

        private sealed class UserSettings
        {
            public string DisplayName;
            public Status Status;
            public bool AllowDelete, CanChangePassword = true, ManageSyncSubscriptionList, MustChangePassword, PasswordExpires, AllowHandheldDeviceSync, UseAccountingLink;
            public readonly System.Collections.Generic.HashSet<string> Permissions = new System.Collections.Generic.HashSet<string>();
        }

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
