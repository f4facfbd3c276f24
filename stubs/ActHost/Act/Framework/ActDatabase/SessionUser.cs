// Stand-in for the CRM SDK's session of a user logged on to the database.
using System;

namespace Act.Framework.ActDatabase
{
    public class SessionUser
    {
        internal SessionUser(string userName, Guid userId)
        {
            UserName = userName;
            UserId = userId;
        }

        public string UserName { get; }
        public Guid UserId { get; }
    }
}
