/*
 * Looks up teams and team membership through the ActFramework taken from an ActLibrary. getTeam
 * scans the framework's team list by name. The name-based membership check reuses that lookup and
 * answers false when no team matches. GetMyTeams lists a user's teams, falling back to the current
 * user.
 */
using System.Web;
using Act.Framework;
using Act.Framework.Teams;
using Act.Framework.Users;

namespace IxviVex
{
    // Domain-specific methods to extend the base framework functionality for TEAMS
    public class Teams
    {
        /// <summary>
        /// Both set once in the constructor; GetMyTeams reads ac.actfwk directly instead of this
        /// cached copy, so the two can differ if ac.actfwk is later replaced.
        /// </summary>
        private ActLibrary ac;
        private ActFramework actfwk;

        public Teams(ActLibrary _ActLibrary)
        {
            ac = _ActLibrary;
            actfwk = ac.actfwk;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Team getTeam(string teamName)
        {
            // Linear scan using case-sensitive string equality; with duplicate names the first in
            // array order wins, and no match gives null.
            Team[] teams = actfwk.Teams.Teams;
            for (int i = 0; i < teams.Length; i++)
            {
                Team team = teams[i];
                if (team.Name == teamName)
                {
                    return team;
                }
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Team[] GetMyTeams(User user = null)
        {
            // A null argument means the framework's current user.
            var checkIfUserArgIsNull = (user == null);
            if (checkIfUserArgIsNull)
            {
                user = ac.actfwk.CurrentUser;
            }
            var allTeams = actfwk.Teams.GetUsersTeams(user);
            return allTeams;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool isUserInTeam(User _User, string _TeamName)
        {
            // An unknown name makes getTeam return null, which the overload below turns into false
            // rather than an exception.
            Team team = getTeam(_TeamName);
            return isUserInTeam(_User, team);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool isUserInTeam(User user, Team team)
        {
            var alreadyAssigned = false;
            if (team == null)
            {
                return alreadyAssigned;
            }
            alreadyAssigned = team.ContainsUser(user);
            return alreadyAssigned;
        }
    }
}
