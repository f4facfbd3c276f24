// Stand-in for the CRM SDK's activity record: a scheduled call, meeting or task with the contacts it is for.
using System;
using Act.Framework.MutableEntities;

namespace Act.Framework.Activities
{
    public class Activity : MutableEntity
    {
        public string Regarding { get { return GetString("REGARDING"); } set { Set("REGARDING", value); } }
        public string Details { get { return GetString("DETAILS"); } set { Set("DETAILS", value); } }
        public DateTime StartTime { get { return GetDate("STARTTIME"); } set { Set("STARTTIME", value); } }
        public DateTime EndTime { get { return GetDate("ENDTIME"); } set { Set("ENDTIME", value); } }
        public int ActivityTypeId { get { return Convert.ToInt32(Get("ACTIVITYTYPEID") ?? 0); } set { Set("ACTIVITYTYPEID", value); } }
    }
}
