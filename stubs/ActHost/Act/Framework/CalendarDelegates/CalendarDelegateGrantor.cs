// Stand-in for the CRM SDK's calendar grantor: the user whose calendar an activity is scheduled on.
using System;

namespace Act.Framework.CalendarDelegates
{
    public class CalendarDelegateGrantor
    {
        internal CalendarDelegateGrantor(Guid userId)
        {
            UserID = userId;
        }

        public Guid UserID { get; }
    }
}
