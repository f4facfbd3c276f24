/*
 * Resolves users, their contact records and their roles through the ActFramework taken from an
 * ActLibrary. Name lookup tries the login name first and reaches a case-insensitive display-name
 * scan only when the login name is blank, or when it finds nothing and both names are requested.
 * The role checks and GetMyRecord fall back to the framework's current user when no user is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Users;

namespace IxviVex
{
    // Domain-specific methods to extend the base framework functionality for USERS
    public class Users
    {
        /// <summary>
        /// Set once in the constructor; every method here uses the cached actfwk.
        /// </summary>
        private ActLibrary ac;
        private ActFramework actfwk;

        public Users(ActLibrary _ActLibrary)
        {
            ac = _ActLibrary;
            actfwk = ac.actfwk;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Contact GetMyRecord(User user = null)
        {
            var checkIfUserArgIsNull = (user == null);
            if (checkIfUserArgIsNull)
            {
                // Uses the current user; if that is also null, it is dereferenced here.
                Contact result = actfwk.CurrentUser.Contact;
                return result;
            }
            return user.Contact;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public User getUser(Guid userId)
        {
            return actfwk.Users.GetUser(userId);
        }

        /// <summary>
        /// Examples: ("jdoe", "John Doe") with no user "jdoe" gives null, but the same call with
        /// checkBothNames true returns the user displayed as "john doe". A blank loginName uses
        /// displayName whatever checkBothNames is. Both blank gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public User getUser(string loginName, string displayName = null, bool checkBothNames = false)
        {
            User foundUser = null;
            var checkLoginName = !string.IsNullOrWhiteSpace(loginName);
            if (checkLoginName)
            {
                foundUser = actfwk.Users.GetUser(loginName);
                if (foundUser != null)
                {
                    return foundUser;
                }
                // getUserFromDisplayName itself returns null when displayName is blank, so no
                // separate check is needed here.
                if (checkBothNames)
                {
                    return getUserFromDisplayName(displayName);
                }
                return null;
            }

            var checkDisplayName = !string.IsNullOrWhiteSpace(displayName);
            if (checkDisplayName)
            {
                return getUserFromDisplayName(displayName);
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private User getUserFromDisplayName(string displayName)
        {
            if (string.IsNullOrWhiteSpace(displayName))
            {
                return null;
            }
            // Matches ignoring case, skips users without a display name, and takes the first match
            // in the framework's enumeration order when several share a name.
            User result = ((IEnumerable<User>)actfwk.Users.Users)
                .FirstOrDefault(x => x.DisplayName != null && x.DisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase));
            return result;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool isAdimistrator(User user = null)
        {
            // Null means the current user.
            user = user ?? actfwk.CurrentUser;
            return user.Role == actfwk.Roles.Role_Administrator;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool isAdimistratorOrManager(User user = null)
        {
            user = user ?? actfwk.CurrentUser;
            // True only for the Administrator or Manager role; any other role gives false.
            bool result = (user.Role == actfwk.Roles.Role_Administrator || user.Role == actfwk.Roles.Role_Manager);
            return result;
        }
    }
}
