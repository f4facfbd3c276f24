// Stand-in for the CRM SDK's user role (Administrator, Manager, Standard …); one instance per role name, so roles compare by reference.
using System;
using System.Collections.Generic;

namespace Act.Framework.Roles
{
    public class Role
    {
        private static readonly Dictionary<string, Role> All = new Dictionary<string, Role>(StringComparer.OrdinalIgnoreCase);

        private Role(string name)
        {
            Name = name;
            RoleID = DataStore.IdOf("Role:" + name);
        }

        public string Name { get; }
        /// <summary>The role's internal name; the stand-in's roles have one name.</summary>
        public string RealName => Name;
        public Guid RoleID { get; }

        internal static Role Get(string name)
        {
            lock (All)
            {
                Role role;
                if (!All.TryGetValue(name, out role)) All[name] = role = new Role(name);
                return role;
            }
        }

        internal static Role Get(Guid id)
        {
            lock (All)
                foreach (Role role in All.Values)
                    if (role.RoleID == id) return role;
            return null;
        }

        /// <summary>The features granted to the role by a data file's Role element (the Administrator role holds them all).</summary>
        internal HashSet<string> Features { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool CanI(Act.Framework.Features.Feature feature)
        {
            return string.Equals(Name, "Administrator", StringComparison.OrdinalIgnoreCase) || Features.Contains(feature.Name);
        }

        public override string ToString() => Name;
    }
}
