// Stand-in for the CRM SDK's delegate of a user's calendar: another user, the user's role and the access granted.
using System;

namespace Act.Framework.CalendarDelegates
{
    public class UserCalendarDelegate
    {
        internal UserCalendarDelegate(Guid userId, Guid roleId, CalendarAccessLevel level)
        {
            UserID = userId;
            RoleID = roleId;
            CalendarAccessLevel = level;
        }

        public Guid UserID { get; }
        public Guid RoleID { get; }
        public CalendarAccessLevel CalendarAccessLevel { get; set; }
    }
}
