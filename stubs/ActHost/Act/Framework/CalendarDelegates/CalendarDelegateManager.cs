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

        /// <summary>The current user as the grantor of its own calendar.</summary>
        public CalendarDelegateGrantor UserAsDelegationGrantor() => new CalendarDelegateGrantor(framework.CurrentUser.ID);

        /// <summary>The other users of the database and the access each has to the current user's calendar.</summary>
        public UserCalendarDelegate[] UserDelegateList() =>
            framework.Users.Users.Where(u => u.ID != framework.CurrentUser.ID)
                .Select(u => new UserCalendarDelegate(u.ID, u.Role.RoleID, Level(framework.CurrentUser.ID, u.ID))).ToArray();

        /// <summary>Gives each delegate its access to the calendar of the user with that id.</summary>
        public void UpdateDelegateAccess(Guid userId, UserCalendarDelegate[] delegates)
        {
            foreach (UserCalendarDelegate d in delegates)
                framework.Store.SetPreference(null, "CalendarDelegate/" + userId + "/" + d.UserID, d.CalendarAccessLevel.ToString());
        }

        private CalendarAccessLevel Level(Guid grantor, Guid delegateId)
        {
            CalendarAccessLevel level;
            return Enum.TryParse(framework.Store.GetPreference(null, "CalendarDelegate/" + grantor + "/" + delegateId), out level) ? level : CalendarAccessLevel.NONE;
        }
    }
}
