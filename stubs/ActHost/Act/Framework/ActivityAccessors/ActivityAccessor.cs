// Stand-in for the CRM SDK's calendar whose activities a calendar list reads: a user's.
using System;

namespace Act.Framework.ActivityAccessors
{
    public class ActivityAccessor
    {
        public ActivityAccessor(Guid userId)
        {
            UserID = userId;
        }

        public Guid UserID { get; }
    }
}
