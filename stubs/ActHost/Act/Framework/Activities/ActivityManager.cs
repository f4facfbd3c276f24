// Stand-in for the CRM SDK's activity manager: activity records and the activity types of the database.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Activities
{
    public class ActivityManager : MutableEntityManager
    {
        internal ActivityManager(ActFramework framework) : base(framework, DataStore.Activity) { }

        internal override MutableEntity NewEntity() => new Activity();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new ActivityFieldDescriptor(column);

        public Activity CreateActivity() => Create<Activity>();

        public ActivityList GetActivities(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public ActivityList GetActivitiesByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        public ActivityType[] GetActivityTypes() => Store.ActivityTypes.ToArray();

        /// <summary>The activity type of that name, or null.</summary>
        public ActivityType GetActivityType(string name) => Store.ActivityTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public ActivityType GetActivityType(int id) => Store.ActivityTypes.FirstOrDefault(t => t.ActivityTypeId == id);

        public ActivityFieldDescriptor GetFieldDescriptor(string name) => (ActivityFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        internal ActivityList List(Guid[] ids, SortCriteria[] sortCriteria) => new ActivityList(Fetch<Activity>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
