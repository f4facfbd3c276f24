// Stand-in for the CRM SDK's team manager: the teams of the logged-on database.
using System.Linq;
using Act.Framework.Users;

namespace Act.Framework.Teams
{
    public class TeamManager
    {
        private readonly ActFramework framework;

        internal TeamManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Team[] Teams => framework.Store.Teams.ToArray();

        public Team[] GetUsersTeams(User user) => Teams.Where(t => t.ContainsUser(user)).ToArray();
    }
}
