// Stand-in for the CRM SDK's repeat of an activity whose invitation status differs from the series.
using System;

namespace Act.Framework.Activities
{
    public class ActivityStatusException
    {
        public ActivityStatusException(DateTime invitationStatusDate)
        {
            InvitationStatusDate = invitationStatusDate;
        }

        public DateTime InvitationStatusDate { get; }
    }
}
