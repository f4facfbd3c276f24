// Stand-in for the CRM SDK's list of activity records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Activities
{
    public class ActivityList : MutableEntityList
    {
        internal ActivityList(IEnumerable<Activity> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Activity this[int index] => (Activity)Items[index];
    }
}
