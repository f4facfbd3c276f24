using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Act.Framework.DirectoryServices.Authorization.Services;
using Act.Framework.DirectoryServices.ComponentModel;
using Act.Framework.DirectoryServices.Models;

namespace Act.Framework.DirectoryServices.Authorization.Models
{
    /// <summary>
    /// The GoupSecurable
    /// The Active Directory Groups that have been filtered and processed to determine the user's privilege
    /// </summary>
    public sealed class GroupSecurable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupSecurable" /> class.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="validateServer">The validate server.</param>
        public GroupSecurable(string username, string[] groups, Func<string, bool> validateServer)
        {
            UserName = username;
            
            // Parsing runs once here; Privilege is a snapshot and does not refresh with directory
            // changes.
            Privilege = TraverseGroupSecurables(groups, validateServer).ToList();

        }

        /// <summary>
        /// Gets the access control value.
        /// </summary>
        /// <param name="groupPrincipal">The group principal.</param>
        /// <param name="role">The role.</param>
        /// <returns></returns>
        private AccessControlRules GetAccessControlValue(IReadOnlyList<string> groupPrincipal, string role)
        {
            // A fifth segment is an explicit integer mask, for example "ACT.SRV.DB.Standard.4096"
            // yields Export to Excel only. Otherwise the role's default mask applies. A
            // non-numeric fifth segment throws FormatException.
            return groupPrincipal.Count - 1 == GroupObjectDefinition.PERMISSION ?
                (AccessControlRules)Convert.ToInt32(groupPrincipal[GroupObjectDefinition.PERMISSION]) :
                (AccessControlRules)Enum.Parse(typeof(AccessControlDefaults), role, true);
        }

        /// <summary>
        /// Traverse Group Securables
        /// Splits the group names into objects describing the privilege.
        /// </summary>
        /// <param name="groupSecurables">The group securables.</param>
        /// <param name="validateServer">The validate server.</param>
        /// <returns> Privileges as an enumerated list</returns>
        /// <exception cref="ArgumentOutOfRangeException">Invalid group principal name: {groupPrincipalName}</exception>
        private IEnumerable<PrivilegePrincipal> TraverseGroupSecurables(string[] groupSecurables, Func<string, bool> validateServer)
        {
            
            var compiledGroupSecurables = new Dictionary<string, PrivilegePrincipal>();

            foreach (var groupPrincipalName in groupSecurables)
            {
                var groupPrincipal = groupPrincipalName.Split('.');

                // Names must have four or five dotted segments: prefix, server, database, role and
                // optional mask. Any other count aborts the whole scan rather than skipping the
                // group.
                if (groupPrincipal.Length < GroupObjectDefinition.DATABASE + 2 || groupPrincipal.Length > GroupObjectDefinition.DATABASE + 3)
                {
                    throw new ArgumentOutOfRangeException($"Invalid group principal name: {groupPrincipalName}");
                }

                var computer = groupPrincipal[GroupObjectDefinition.SERVER].ToUpper();
                var database = groupPrincipal[GroupObjectDefinition.DATABASE].ToUpper();
                // Title-cased for display; parsing is case-insensitive anyway. An unknown role
                // name throws ArgumentException.
                var role = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(groupPrincipal[GroupObjectDefinition.ROLE]);
                // The role's mask value doubles as its rank. Restricted and Browse are both zero,
                // so they rank equally and below Standard.
                var roleId = (int)Enum.Parse(typeof(AccessControlDefaults), role, true);
                var key = $"{computer}.{database}";

                //Filter to known servers only
                if (!validateServer(computer))
                {
                    continue;
                }

                if (compiledGroupSecurables.Keys.Contains(key))
                {

                    var privilege = compiledGroupSecurables[key];

                    // A higher-ranked role replaces the lower role's permissions outright; a lower
                    // one is ignored.
                    if (privilege.RoleId < roleId)
                    {

                        privilege.Role = role;
                        privilege.RoleId = roleId;
                        privilege.Permission = AuthorizationManager.GetPermissions(GetAccessControlValue(groupPrincipal, groupPrincipal[GroupObjectDefinition.ROLE]));
                    }
                    else if (privilege.RoleId == roleId)
                    {
                        // Equal roles merge permissions, adding only flags not already present, so
                        // explicit masks on several groups combine.
                        privilege.Permission.AddRange(
                            AuthorizationManager.GetPermissions(GetAccessControlValue(groupPrincipal, groupPrincipal[GroupObjectDefinition.ROLE]))
                            .Where(permission => privilege.Permission.All(existing => existing.FlagId != permission.FlagId)));
                    }
                }
                else
                {
                    //Add 
                    compiledGroupSecurables.Add(key,
                        new PrivilegePrincipal
                        {
                            Name = groupPrincipalName,
                            Computer = computer,
                            Database = database,
                            RoleId = roleId,
                            Role = role,
                            Permission = AuthorizationManager.GetPermissions(GetAccessControlValue(groupPrincipal, groupPrincipal[GroupObjectDefinition.ROLE]))
                        });
                }
            }

            return compiledGroupSecurables.Values.ToList();

        }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; }
        /// <summary>
        /// Gets the privilege.
        /// </summary>
        /// <value>
        /// The privilege.
        /// </value>
        public List<PrivilegePrincipal> Privilege { get; }
    }
}
