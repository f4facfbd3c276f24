// Stand-in for the CRM SDK's calendar delegate manager: hands out the grantor of a user of the database.
using System;
using System.Linq;

namespace Act.Framework.CalendarDelegates
{
    public class CalendarDelegateManager
    {
        private readonly ActFramework framework;

        internal CalendarDelegateManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The grantor of the user with that id; an id that is no user raises ArgumentException.</summary>
        public CalendarDelegateGrantor GetGrantor(Guid userId)
        {
            if (!framework.Users.Users.Any(u => u.ID == userId)) throw new ArgumentException("No user has the id " + userId + ".", nameof(userId));
            return new CalendarDelegateGrantor(userId);
        }

        public CalendarDelegateGrantor GetCalendarDelegateGrantorByAccessorId(Guid userId) => GetGrantor(userId);
    }
}
