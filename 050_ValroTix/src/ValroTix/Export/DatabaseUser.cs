/*
 * Holds one database user's export data: names, log-on, role identifier, status, and flags for
 * password rules and allowed actions.
 */
using System;

namespace ValroTix.Export
{
    public class DatabaseUser
    {
        public string ContactName { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// As a Guid, an unset role reads as Guid.Empty rather than null.
        /// </summary>
        public Guid RoleID { get; set; }

        public bool AllowDelete { get; set; }

        public bool CanChangePassword { get; set; }

        public bool ManageSyncSubscriptionList { get; set; }

        public string DisplayName { get; set; }

        public bool MustChangePassword { get; set; }

        public bool PasswordExpires { get; set; }

        public bool UseAccountingLink { get; set; }

        public bool UsePersonalFiles { get; set; }

        public string UserLogOn { get; set; }

        public string Status { get; set; }

        public bool AllowExport { get; set; }

        public bool AllowRemoteAdmin { get; set; }

        public bool AllowHandheldDeviceSync { get; set; }

        /// <summary>
        /// Leaves every string null and every flag false until properties are set.
        /// </summary>
        public DatabaseUser()
        {
        }
    }
}
