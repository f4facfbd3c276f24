// Stand-in for the CRM SDK's team: a named set of users, as the data file declares it (<Team name="Sales" users="Chris Pat"/>).
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Users;

namespace Act.Framework.Teams
{
    public class Team
    {
        internal Team(string name, IEnumerable<string> userNames)
        {
            Name = name;
            ID = DataStore.IdOf("Team:" + name);
            UserNames = new List<string>(userNames);
        }

        public Guid ID { get; }
        public string Name { get; }
        internal List<string> UserNames { get; }

        public bool ContainsUser(User user) => user != null && UserNames.Any(n => string.Equals(n, user.UserLogOn, StringComparison.OrdinalIgnoreCase));

        public override string ToString() => Name;
    }
}
