// Stand-in for the CRM SDK's activity manager: activity records and the activity types of the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Activities
{
    public class ActivityManager : MutableEntityManager
    {
        internal ActivityManager(ActFramework framework) : base(framework, DataStore.Activity) { }

        internal override MutableEntity NewEntity() => new Activity();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new ActivityFieldDescriptor(column);

        /// <summary>A new activity (a template: set its values, then Update saves it).</summary>
        public Activity CreateActivity() => new ActivityTemplate { ID = Guid.NewGuid(), Manager = this, IsNew = true };

        public ActivityList GetActivities(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public ActivityList GetActivitiesByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        public ActivityType[] GetActivityTypes() => Store.ActivityTypes.ToArray();

        /// <summary>The activity priorities the data file declares, in list order (the flag is not used).</summary>
        public ActivityPriority[] GetActivityPriorities(bool option) => Store.ActivityPriorities.OrderBy(p => p.SortId).ToArray();

        /// <summary>The activities that start in the range and pass the filters, sorted (as GetTaskListItems).</summary>
        public ActivityList GetActivities(ActivitySortCriteria sortCriteria, IActivityFilterCriteria[] filters, DateTime start, DateTime end,
            FirstInstanceRestriction restriction, bool option) => GetTaskListItems(sortCriteria, filters, start, end, restriction, option);

        /// <summary>The activity type of that name, or null.</summary>
        public ActivityType GetActivityType(string name) => Store.ActivityTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public ActivityType GetActivityType(int id) => Store.ActivityTypes.FirstOrDefault(t => t.ActivityTypeId == id);

        public ActivityFieldDescriptor GetFieldDescriptor(string name) => (ActivityFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        /// <summary>The range of the database's small date-time columns.</summary>
        public DateTime MIN_SMALL_DATE_TIME => new DateTime(1900, 1, 1);
        public DateTime MAX_SMALL_DATE_TIME => new DateTime(2079, 6, 6, 23, 59, 0);

        /// <summary>A new activity of that type, time and user; set its values, then Update saves it.</summary>
        public ActivityTemplate CreateActivity(ActivityType type, DateTime start, DateTime end, Guid scheduledForId)
        {
            ActivityTemplate a = new ActivityTemplate { ID = Guid.NewGuid(), Manager = this, IsNew = true };
            if (type != null) a.ActivityTypeId = type.ActivityTypeId;
            a.StartTime = start;
            a.EndTime = end;
            a.Set("ORGANIZEUSERID", scheduledForId.ToString());
            return a;
        }

        /// <summary>
        /// The activities that start in the range and pass the filters, sorted. A database filter (IsDB) is a WHERE
        /// fragment over the activity table, alias A; it is evaluated by System.Data over the activities' columns.
        /// </summary>
        public ActivityList GetTaskListItems(ActivitySortCriteria sortCriteria, IActivityFilterCriteria[] filters, DateTime start, DateTime end,
            FirstInstanceRestriction restriction, bool option)
        {
            List<Activity> list = Filter(Fetch<Activity>(null, null), filters).Where(a => a.StartTime >= start && a.StartTime <= end).ToList();
            foreach (IActivityFilterCriteria f in filters ?? new IActivityFilterCriteria[0])
                if (f != null && f.IsDB()) list = Where(list, f.GetClause());
            return new ActivityList(Sort(list, new SortCriteria[] { sortCriteria }), GetMutableEntityFieldDescriptors());
        }

        /// <summary>The events shown to everyone: the activities whose activity type is named "Event".</summary>
        public ActivityList GetGlobalEvents()
        {
            ActivityType type = GetActivityType("Event");
            return new ActivityList(Fetch<Activity>(null, null).Where(a => type != null && a.ActivityTypeId == type.ActivityTypeId), GetMutableEntityFieldDescriptors());
        }

        public ActivityList GetActivityInstancesByActivityId(Guid[] activityIds) => List(activityIds, null);

        /// <summary>Sets the repeats that were cleared, whose alarm was cleared, that were deleted or whose status differs, and saves the activity.</summary>
        public void SetActivityExceptions(Activity activity, DateTime[] clearedDates, DateTime[] alarmClearedDates, DateTime[] deletedDates,
            ActivityStatusException[] statusExceptions)
        {
            activity.Set("@CLEAREDDATES", clearedDates);
            activity.Set("@ALARMCLEAREDDATES", alarmClearedDates);
            activity.Set("@DELETEDDATES", deletedDates);
            activity.Set("@STATUSEXCEPTIONS", statusExceptions);
            Save(activity);
        }

        private List<Activity> Where(List<Activity> list, string clause)
        {
            if (string.IsNullOrEmpty(clause)) return list;
            DataTable rows = new DataTable();
            foreach (ActivityFieldDescriptor f in GetMutableEntityFieldDescriptors())
                rows.Columns.Add(f.ColumnName, f.PropertyType);
            foreach (Activity a in list)
                rows.Rows.Add(rows.Columns.Cast<DataColumn>().Select(c => a.Get(c.ColumnName) ?? DBNull.Value).ToArray());
            DataRow[] kept = rows.Select(Regex.Replace(clause, @"(?<![\w.])A\.", ""));
            return kept.Select(r => list[rows.Rows.IndexOf(r)]).ToList();
        }

        public ActivityType GetActivityType(StandardActivityType type) => GetActivityType(type.ToString());

        /// <summary>All activity types (the stand-in has no hidden ones, so the flag is not used).</summary>
        public ActivityType[] GetActivityTypes(bool option) => GetActivityTypes();

        public ActivityList GetActivityList(ActivitySortCriteria sortCriteria, IActivityFilterCriteria[] filters, DateTime start, DateTime end) =>
            GetTaskListItems(sortCriteria, filters, start, end, FirstInstanceRestriction.None, false);

        /// <summary>The activities on the calendars of these users (all, for none) that start in the range and pass the filters.</summary>
        public Activity[] GetActivitiesForCalendar(IActivityFilterCriteria[] filters, ActivityAccessors.ActivityAccessor[] accessors, bool option, DateTime start, DateTime end) =>
            Filter(Fetch<Activity>(null, null), filters).Where(a => a.StartTime >= start && a.StartTime < end
                && (accessors == null || accessors.Length == 0 || accessors.Any(x => x.UserID == a.ScheduledFor))).ToArray();

        public Contacts.ContactList ActivityContactsAsContactList(IActivity activity, SortCriteria[] sortCriteria) => ((Activity)activity).GetContacts(sortCriteria);

        /// <summary>The contact's activities that pass the filters (the stand-in keeps one instance per activity).</summary>
        public ActivityList GetActivitiesForContact(ActivitySortCriteria sortCriteria, IActivityFilterCriteria[] filters, Contacts.Contact contact, FirstInstanceRestriction restriction) =>
            new ActivityList(Filter(Fetch<Activity>(Store.Linked(contact.ID, TableName), new SortCriteria[] { sortCriteria }), filters), GetMutableEntityFieldDescriptors());

        /// <summary>The group's activities that pass the filters, database ones too (as GetTaskListItems, over the whole range).</summary>
        public ActivityList GetActivitiesForGroup(ActivitySortCriteria sortCriteria, IActivityFilterCriteria[] filters, Groups.Group group, FirstInstanceRestriction restriction) =>
            new ActivityList(GetTaskListItems(sortCriteria, filters, MIN_SMALL_DATE_TIME, MAX_SMALL_DATE_TIME, restriction, false).Items.Cast<Activity>()
                .Where(a => Store.Linked(group.ID, TableName).Contains(a.ID)), GetMutableEntityFieldDescriptors());

        public void DeleteActivity(Activity activity, CalendarDelegates.CalendarDelegateGrantor grantor, bool option) => Remove(activity);

        /// <summary>Adds an activity type with these results (history types), each a new history type of the database.</summary>
        public void InsertCustomActivityType(string name, string description, System.Drawing.Image image, bool option, BareCustomHistoryType[] results)
        {
            var type = new ActivityType(Store.ActivityTypes.Select(t => t.ActivityTypeId).DefaultIfEmpty(0).Max() + 1, name) { Image = image };
            Store.ActivityTypes.Add(type);
            UpdateCustomActivityType(type, option, results);
        }

        /// <summary>Gives the activity type these results: a result with the id of a history type updates it, the others are added.</summary>
        public void UpdateCustomActivityType(ActivityType type, bool option, BareCustomHistoryType[] results)
        {
            foreach (BareCustomHistoryType r in results.Where(r => r != null))
            {
                Histories.HistoryType h = r.HistoryTypeId.HasValue ? Store.HistoryTypes.FirstOrDefault(t => t.HistoryTypeId == r.HistoryTypeId) : null;
                if (h == null)
                    Store.HistoryTypes.Add(h = new Histories.HistoryType(Store.HistoryTypes.Select(t => t.HistoryTypeId).DefaultIfEmpty(0).Max() + 1, r.Name));
                h.Description = r.Description;
                h.ClearType = r.ClearType;
                h.IsDefault = r.IsDefault;
                h.ActivityTypeId = type.ActivityTypeId;
            }
        }

        /// <summary>The regarding texts offered for the activity type: the pick list named as the type, or null.</summary>
        public PickLists.PickList GetRegardingPicklist(ActivityType type) => Framework.PickLists.GetPickListByName(type.Name);

        internal ActivityList List(Guid[] ids, SortCriteria[] sortCriteria) => new ActivityList(Fetch<Activity>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
