/*
 * Expands a combined AccessControlRules value into one Permission per flag it contains, in the
 * enum's value order, and GroupSecurable calls it to build each principal's permission list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.DirectoryServices.Authorization.Models;
using Act.Framework.DirectoryServices.Models;

namespace Act.Framework.DirectoryServices.Authorization.Services
{
    internal class AuthorizationManager
{
        internal static List<Permission> GetPermissions(AccessControlRules accessControlRule)
        {
            var permissions = new List<Permission>();
            
            var rules = Enum.GetValues(typeof(AccessControlRules)).Cast<AccessControlRules>();
            foreach (var rule in rules)
            {
                // None is skipped because any value ANDed with 0 equals 0, so without this check
                // it would be added on every call.
                if (rule != AccessControlRules.None && (accessControlRule & rule) == rule)
                {
                    permissions.Add(new Permission(rule));
                }
            }

            return permissions;
        }
    }
}
