// Stand-in for the CRM SDK's user role (Administrator, Manager, Standard …); one instance per role name, so roles compare by reference.
using System;
using System.Collections.Generic;

namespace Act.Framework.Roles
{
    public class Role
    {
        private static readonly Dictionary<string, Role> All = new Dictionary<string, Role>(StringComparer.OrdinalIgnoreCase);

        private Role(string name, int id)
        {
            Name = name;
            RoleID = id;
        }

        public string Name { get; }
        public int RoleID { get; }

        internal static Role Get(string name)
        {
            lock (All)
            {
                Role role;
                if (!All.TryGetValue(name, out role)) All[name] = role = new Role(name, All.Count + 1);
                return role;
            }
        }

        internal static Role Get(int id)
        {
            lock (All)
                foreach (Role role in All.Values)
                    if (role.RoleID == id) return role;
            return null;
        }

        public override string ToString() => Name;
    }
}
