using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Act.Framework.Organizations;
using Act.Framework.Activities;
using Act.Framework.Opportunities;
using Act.Framework.ActivitySeries;
using Act.Framework.CalendarDelegates;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Users;
using Act.Framework.Groups;

using Act.Shared.Collections;
using System.Drawing;

using Act.Framework;

namespace IxviVex
{
    /// <summary>
    /// Wraps the activity manager of the framework taken from the ActLibrary. All lookups and
    /// writes go through that single framework instance.
    /// </summary>
    public class Activities
    {
        private ActLibrary ac;


        private ActFramework actfwk;
        /// <summary>
        /// Construtor that takes an ActLibrary as a parameter.
        /// </summary>
        /// <param name="actLibrary"></param>
        public Activities(ActLibrary actLibrary)
        {
            ac = actLibrary;

            // The framework is captured once at construction, so later changes to ac.actfwk are
            // not seen here.
            actfwk = ac.actfwk;
        }

        /// <summary>
        ///  Return ActivityType given its string name. If the lookup by name
        ///  fails then the drop down list of types is searched.
        /// </summary>
        /// <param name="activityTypeName">String name of an ActivityType</param>
        /// <returns>ActivityType with the given name, null if none is found.</returns>
        public ActivityType GetActivityType(string activityTypeName)
        {
            ActivityType foundType = null;
            try
            {
                // Any exception from the name lookup is swallowed so that the drop-down search
                // below still runs.
                ActivityType at = (ActivityType)actfwk.Activities.GetActivityType(activityTypeName);
                if (at != null)
                    return at;
            }
            catch
            {
            }

            // The drop-down list is searched only after the direct name lookup returns null or
            // throws.
            ActivityType[] dropDownTypes = actfwk.Activities.GetActivityTypes(true);

            //Search the drop downs for a type with this name.
            foreach (ActivityType type in dropDownTypes)
            {
                // This is an exact, case-sensitive comparison. The first matching type wins, and
                // null is returned when none matches.
                if (type.Name == activityTypeName)
                {
                    foundType = type;
                    break;
                }
            }

            return foundType;
        }

        public ActivityType newCustomActivityType(string _ActivityName, string[] _ActivityResults)
        {
            BareCustomHistoryType[] r = new BareCustomHistoryType[_ActivityResults.Length];
            // The new type borrows its image from an existing type. Lookup order is "Text
            // Message", then "Letter", then the first type in the list. The last fallback throws
            // if no activity types exist at all.
            ActivityType type = GetActivityType("Text Message");
            if (type == null)
                type = GetActivityType("Letter");
            if (type == null)
                type = ac.actfwk.Activities.GetActivityTypes()[0];

            for (int i = 0; i < _ActivityResults.Length; ++i)
            {
                // The first result is created as OpenClosed and marked true, the last as ReOpen,
                // and every middle one as Closed. With a single result only the first branch runs,
                // so it is OpenClosed. An empty array inserts the type with no results.
                if (i == 0)
                    r[i] = new BareCustomHistoryType(_ActivityResults[i],
                                "",
                               HistoryClearType.OpenClosed, true);

                else if (i == _ActivityResults.Length - 1)
                    r[i] = new BareCustomHistoryType(_ActivityResults[i],
                                "",
                               HistoryClearType.ReOpen, false);
                else
                    r[i] = new BareCustomHistoryType(_ActivityResults[i],
                             "",
                            HistoryClearType.Closed, false);
            }

            actfwk.Activities.InsertCustomActivityType(_ActivityName, "", type != null ? type.Image : null, true, r);

            // The type is looked up again by name so that the caller gets the stored ActivityType.
            // If the insert failed to register the name, this returns null.
            return GetActivityType(_ActivityName);
        }

        /// <summary>
        /// Return ActivityType given its standard type. d
        /// </summary>
        /// <param name="standardActivityType">ActivityType standard value</param>
        /// <returns>ActivityType with standard value given</returns>
        public ActivityType GetActivityType(StandardActivityType standardActivityType)
        {
            return actfwk.Activities.GetActivityType(standardActivityType);
        }

        /// <summary>
        /// Returns a list of field that can be used in activity manager calls.
        /// </summary>
        /// <returns>List of field name</returns>
        public List<string> GetActivityFieldnames()
        {
            // These names are the keys accepted by GetField_String. The list has to be kept in
            // step with its switch cases.
            return new List<string>(new string[]{
                                "Start",
                                "StartTime",
                                "End",
                                "EndTime",
                                "Duration",
                                "ActivityType",
                                "ActivityPriority",
                                "ActivityResult",
                                "Regarding",
                                "Details",
                                "ActivityID",
                                "ScheduledWith",
                                "ScheduledWithPhone",
                                "ScheduledWithCompany",
                                "ScheduledBy",
                                "OwnedBy",
                                "ActivityAlarmTime",
                                "Location",
                                "Time Zone",
                                "UTC Offset",
                                "DST",
                                "External ID",
                            });
        }


        /// <summary>
        /// Returns one activity field as display text. Field names are matched exactly, including
        /// case and spaces. Date and time parts are taken after converting to myTimezone, and the
        /// time and date strings use the current culture's short formats.
        /// </summary>
        public string GetField_String(IActivity activity, string fieldName, TimeZoneInfo myTimezone = null)
        {
            string ret;

            switch (fieldName)
            {
                // Remember to update GetActivityFieldnames when adding or removing cases.

                case "ScheduledWithPhone":
                    ret = activity.ScheduledWithPhone;
                    break;
                case "ScheduledWithCompany":
                    ret = activity.ScheduledWithCompany;
                    break;
                case "Details":
                    ret = Converters.ToPlainText(activity.Details);
                    break;
                case "Duration":
                    ret = activity.Duration;
                    break;
                case "ActivityType":
                    ret = activity.Type.Name;
                    break;
                case "ActivityPriority":
                    ret = activity.Priority.Name;
                    break;
                case "Regarding":
                    ret = activity.Regarding;
                    break;
                case "StartTime":
                    var start = activity.OccurTime.ChangeTimezone(myTimezone);
                    ret = start.ToShortTimeString();
                    break;
                case "Start":
                    start = activity.OccurTime.ChangeTimezone(myTimezone);
                    ret = start.ToShortDateString();
                    break;
                case "EndTime":
                    start = activity.OccurEndTime.ChangeTimezone(myTimezone);
                    ret = start.ToShortTimeString();
                    break;
                case "End":
                    start = activity.OccurEndTime.ChangeTimezone(myTimezone);
                    ret = start.ToShortDateString();
                    break;
                case "Time Zone":
                    // The "Time Zone", "UTC Offset" and "DST" cases call members of myTimezone
                    // directly, so those field names need a non-null time zone even though the
                    // parameter defaults to null. Daylight saving is decided at the activity's
                    // start time, not its end time.
                    if (myTimezone.IsDaylightSavingTime(activity.OccurTime))
                    {
                        // use daylight savings time
                        ret = Converters.ToInitials(myTimezone.DaylightName);
                    }
                    else
                    {
                        // use standard time
                        ret = Converters.ToInitials(myTimezone.StandardName);
                    }
                    break;
                case "UTC Offset":
                    var offset = myTimezone.GetUtcOffset(activity.OccurTime);
                    // The minus sign of a negative offset comes from the number itself, so only
                    // positive values get a "+". For example -5 h gives "UTC-5", 5.5 h gives
                    // "UTC+5.5" and a zero offset gives "UTC0".
                    ret = string.Format("UTC{0}{1}", offset.TotalHours > 0 ? "+" : "", offset.TotalHours);
                    break;
                case "DST":
                    if (myTimezone.IsDaylightSavingTime(activity.OccurTime))
                        ret = myTimezone.DaylightName;
                    else
                        ret = myTimezone.StandardName;
                    break;
                case "ScheduledWith":
                    ret = activity.ScheduledWith;
                    break;
                case "ScheduledBy":
                    ret = activity.ScheduledBy;
                    break;
                case "OwnedBy":
                    ret = activity.ScheduledFor;
                    break;
                case "ActivityAlarmTime":
                    ret = activity.TimeAndDurationString;
                    break;
                case "Location":
                    ret = activity.Location;
                    break;
                default:
                    // Any name without a case here, including names listed by
                    // GetActivityFieldnames that have no case, yields an empty string rather than
                    // an error.
                    ret = string.Empty;
                    break;
            }

            return ret;
        }



        /// <summary>
        /// Returns a list of activities for a given date range or scheduled from now.
        /// </summary>
        /// <param name="scheduledFrom">Activity scheduled after this date (and time)</param>
        /// <param name="scheduledTo">Activity scheduled before this date (and time)</param>
        /// <param name="activityTypes">List of activities to filter on</param>
        /// <returns>Activity List.</returns>
        public ActivityList GetActivities(DateTime? scheduledFrom, DateTime? scheduledTo, List<ActivityType> activityTypes)
        {
            List<int> actTypeIds = new List<int>();
            if (activityTypes != null && activityTypes.Count > 0)
            {
                foreach (ActivityType at in activityTypes)
                    actTypeIds.Add(at.ActivityTypeId);
            }

            // Without a start date the list always starts at DateTime.Now, so past activities are
            // excluded and scheduledTo is ignored.
            if (scheduledFrom == null)
            {
                // When only activity types (without a date) are given.
                IActivityFilterCriteria[] actFilters = actTypeIds.Count > 0 ? new IActivityFilterCriteria[] {
                    new ActivityInFilterCriteria(new ActivityFieldDescriptor(ActivityField.ActivityTypeId),
                                                actTypeIds.ToArray())}
                                                                    : new IActivityFilterCriteria[0];

                //Sort by date ascending.
                ActivitySortCriteria actSort = new ActivitySortCriteria(
                                                    new ActivityFieldDescriptor(ActivityField.Start),
                                                    ListSortDirection.Ascending);

                // An empty filter array means all activity types are returned in this window.
                return actfwk.Activities.GetActivityList(actSort, actFilters, DateTime.Now, actfwk.Activities.MAX_SMALL_DATE_TIME);
            }
            else
            {
                // A missing end date means the search is open-ended up to the framework's largest
                // small date-time.
                if (scheduledTo == null)
                    scheduledTo = actfwk.Activities.MAX_SMALL_DATE_TIME;

                IActivityFilterCriteria[] actFilters = actTypeIds.Count > 0 ? new IActivityFilterCriteria[] {
                    new ActivityInFilterCriteria(new ActivityFieldDescriptor(ActivityField.ActivityTypeId),
                                                actTypeIds.ToArray()),
                    new ActivityDateFilterCriteria(new ActivityFieldDescriptor(ActivityField.Start),
                                                    (DateTime)scheduledFrom, (DateTime)scheduledTo)}
                                                                    : new IActivityFilterCriteria[] {
                    new ActivityDateFilterCriteria(new ActivityFieldDescriptor(ActivityField.Start),
                                                    (DateTime)scheduledFrom, (DateTime)scheduledTo)};

                //Sort by date ascending.
                ActivitySortCriteria actSort = new ActivitySortCriteria(
                                                    new ActivityFieldDescriptor(ActivityField.Start),
                                                    ListSortDirection.Ascending);

                // The outer window always runs to the maximum date, so the Start date filter above
                // is what limits the upper bound.
                return actfwk.Activities.GetActivityList(actSort, actFilters, (DateTime)scheduledFrom, actfwk.Activities.MAX_SMALL_DATE_TIME);
            }


        }

        /// <summary>
        /// Returns the calendar activities ending in the given range, on the day of endDateStart.
        /// </summary>
        /// <param name="endDateStart">Activity ending after this date (and time)</param>
        /// <param name="endDateEnd">Activity ending before this date (and time)</param>
        /// <param name="activityTypes">List of activities to filter on</param>
        /// <param name="activityAccessors">Accessors whose calendars are read</param>
        /// <returns>Activity array.</returns>
        public Activity[] GetActivitiesEnding(DateTime endDateStart, DateTime endDateEnd, List<ActivityType> activityTypes, Act.Framework.ActivityAccessors.ActivityAccessor[] activityAccessors)
        {
            List<int> actTypeIds = new List<int>();
            if (activityTypes != null && activityTypes.Count > 0)
            {
                foreach (ActivityType at in activityTypes)
                    actTypeIds.Add(at.ActivityTypeId);
            }

            IActivityFilterCriteria[] actFilters = actTypeIds.Count > 0 ? new IActivityFilterCriteria[] {
                    new ActivityInFilterCriteria(new ActivityFieldDescriptor(ActivityField.ActivityTypeId),
                                                actTypeIds.ToArray()),
                    new ActivityDateFilterCriteria(new ActivityFieldDescriptor(ActivityField.End),
                                                    (DateTime)endDateStart, (DateTime)endDateEnd)}
                                                                    : new IActivityFilterCriteria[] {
                    new ActivityDateFilterCriteria(new ActivityFieldDescriptor(ActivityField.End),
                                                    (DateTime)endDateStart, (DateTime)endDateEnd)};

            // The calendar window is the whole calendar day of endDateStart, from midnight to the
            // next midnight. For example, with endDateStart at 15 March 14:00 the window is 15
            // March 00:00 to 16 March 00:00. An End filter reaching past that day therefore
            // returns nothing beyond it.
            return actfwk.Activities.GetActivitiesForCalendar(actFilters,
                                                              activityAccessors,
                                                              false,
                                                              endDateStart.Date,
                                                              endDateStart.Date.AddHours((double)24.0));
        }


        /// <summary>
        /// Returns an Activity instance for the given history.
        /// </summary>
        /// <param name="history">History used the get the activity</param>
        /// <returns>Activity or null</returns>
        public Activity GetActivity(History history)
        {

            Activity result;
            // An empty GUID means this history did not come from clearing an activity, so null is
            // returned. Otherwise the first instance is taken, or null when the lookup finds none.
            if (history.ActivityClearedId != Guid.Empty)
            {
                ActivityList actL = actfwk.Activities.GetActivityInstancesByActivityId(new Guid[] { history.ActivityClearedId });
                result = (actL != null && actL.Count > 0) ? (Activity)actL[0] : null;
            }
            else
                result = null;

            return result;
        }



        public Contact GetFirstAcivityContact(Act.Framework.Activities.IActivity a)
        {
            ContactList cl;
            // Returns null both when the lookup returns null and when it returns no contacts.
            if ((cl = actfwk.Activities.ActivityContactsAsContactList(a, null)) != null && cl.Count > 0)
                return cl[0];
            else
                return null;

        }


        /// <summary>
        /// Returns a ContactList associated to a given activity.
        /// </summary>
        /// <param name="a">Activity used for lookup.</param>
        /// <returns>ContactList</returns>
        public ContactList GetAcivityContact(IActivity a)
        {
            return actfwk.Activities.ActivityContactsAsContactList(a, null);
        }

        /// <summary>
        /// Returns a string of the form "A, B, C" containing contact names
        /// associated with the given activity(step event).
        /// </summary>
        /// <param name="activity">Handle to the activity.</param>
        /// <returns>Contact names.</returns>
        public string GetContactNames(IActivity activity)
        {
            StringBuilder acts = new StringBuilder();
            foreach (ActivityContact ac in activity.ActivityContacts)
            {
                if (acts.Length > 0) acts.Append(", ");

                // Each contact gives "First Last", and contacts are joined with ", ". An activity
                // with no contacts gives an empty string.
                acts.Append(ac.FirstName + " " + ac.LastName);

            }

            return acts.ToString();
        }

        #region Schedule Activity Overloads
        /// <summary>
        /// C#r-Action: Schedule "Meeting" activity.
        /// Creates a Meeting activity for given contact in database
        /// </summary>
        /// <param name="_C">Handle of Contact to schedule for.</param>
        /// <param name="_StartDateTime">Start time of activity.</param>
        /// <param name="_DurationMinutes">Duration in minutes of activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Handle to activity if successfull, null otherwise.</returns>
        public ActivityTemplate schedule_Meeting(Act.Framework.Contacts.Contact _C, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor)
        {
            ActivityType at;
            // Uses the framework's standard Meeting type rather than a lookup by name.
            at = actfwk.Activities.GetActivityType((StandardActivityType)StandardActivityType.Meeting);

            return schedule_Activity(_C, at, _StartDateTime, _DurationMinutes, _Regarding, _Details, _ScheduleFor);
        }

        public ActivityTemplate schedule_Activity(ContactList _C, Opportunity opportunity, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, Act.Framework.Users.User _ScheduleFor, System.Nullable<System.Drawing.Color> colour = null, string location = null)
        {
            // The end time is start plus the duration, for example 09:00 plus 30 minutes gives
            // 09:30.
            ActivityTemplate athis = actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                                                _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);
            foreach (Contact c in _C)
                athis.ActivityContacts.Add(c);

            athis.Regarding = _Regarding;
            athis.Details = _Details;

            // A zero duration makes the activity timeless. Any other value, including a negative
            // one, keeps it timed.
            if (_DurationMinutes == 0)
                athis.IsTimeless = true;
            else
                athis.IsTimeless = false;

            athis.IsAlarmed = false;
            if (colour != null)
                athis.BannerColor = (Color)colour;
            if (location != null)
                athis.Location = location;

            // The activity must be saved before the opportunity link, because the link is made on
            // the stored instance fetched by its ActivityId.
            athis.Update();

            if (opportunity != null)
            {
                // Failures while linking the opportunity are swallowed. The activity then stays
                // saved without the opportunity.
                try
                {

                    ActivityList actL = actfwk.Activities.GetActivityInstancesByActivityId(new Guid[] { athis.ActivityId });
                    if (actL != null && actL.Count > 0)
                    {
                        actL[0].SetOpportunities(actfwk.Opportunities.GetOpportunityAsOpportunityList(opportunity));
                        actL[0].Update();
                    }
                }
                catch (Exception ex)
                { 
                }
            }

            return athis;
        }


        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(ContactList _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor)
        {
            return schedule_Activity(_C, _Type, _StartDateTime, _DurationMinutes, _Regarding, _Details,
                                        _ScheduleFor, false, false, 0);
        }


        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(ContactList _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            ActivityTemplate athis = actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                                                _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);

            foreach (Contact c in _C)
                athis.ActivityContacts.Add(c);

            athis.Regarding = _Regarding;
            athis.Details = _Details;
            athis.IsTimeless = _isTimeless;
            athis.IsAlarmed = _hasAlarm;

            // Lead minutes are set only when an alarm is requested. Otherwise the template keeps
            // its own value.
            if (_hasAlarm)
                athis.LeadMinutes = _AlarmLeadMinutes;


            athis.Update();

            return athis;
        }

        #region openeClose
        /// <summary>
        /// Reuses an open activity for this contact with the same type and exact start time.
        /// Otherwise it builds a new template from the given start and end times.
        /// </summary>
        public IActivity schedule_Activity(Contact _C, ActivityType _Type, DateTime _StartDateTime, DateTime _EndDateTime,
                                              string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless,
                                              bool _hasAlarm, int _AlarmLeadMinutes, string _ExternalId)
        {
            IActivity res;
            ActivityList actL = actfwk.Activities.GetActivitiesForContact(null,
                                    new Act.Framework.Activities.IActivityFilterCriteria[] {
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.ScheduledDateTime),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, _StartDateTime),
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.IsCleared),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, 0),
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.ActivityTypeId),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, _Type.ActivityTypeId),
                                        }, _C, FirstInstanceRestriction.FirstInstanceOnly);


            // Neither branch calls Update here, so the external ID or new template is stored only
            // if the caller updates the returned activity.
            if (actL != null && actL.Count > 0)
            {
                actL[0].ExternalId = _ExternalId;
                res = actL[0];
            }
            else
            {
                ActivityTemplate athis = actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                       _EndDateTime, _ScheduleFor.ID);
                athis.ActivityContacts.Add(_C);

                athis.Regarding = _Regarding;
                athis.Details = _Details;
                athis.IsTimeless = _isTimeless;
                athis.IsAlarmed = _hasAlarm;

                if (_hasAlarm)
                    athis.LeadMinutes = _AlarmLeadMinutes;

                res = athis;
            }

            return res;
        }

        public void schedule_Activity_NoDuplicate(Contact _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor)
        {
            // Open activities for this contact with the same type and exactly the same regarding
            // text count as duplicates.
            ActivityList activities =
                    actfwk.Activities.GetActivitiesForContact(null, new Act.Framework.Activities.IActivityFilterCriteria[] {
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.IsCleared),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, 0),
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.Regarding),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, _Regarding),
                                        new ActivityComparisonFilterCriteria(new ActivityFieldDescriptor(ActivityField.ActivityTypeId),
                                                        Act.Framework.ComparisonFilterCriteria.Operation.Equal, _Type.ActivityTypeId)},
                                                _C, FirstInstanceRestriction.FirstInstanceOnly);

            if (activities != null && activities.Count > 0)
            {
                // A duplicate only gets its start time moved. Duration, details and owner are left
                // unchanged.
                foreach (Activity a in activities)
                {
                    a.StartTime = _StartDateTime;
                    a.Update();
                }
            }
            else
            {
                // With no duplicate, a new timed, non-alarmed activity is created and saved.
                schedule_Activity(_C, _Type, _StartDateTime, _DurationMinutes, _Regarding, _Details, _ScheduleFor, false, false, 0);
            }
        }
        #endregion openClose


        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Contact _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor)
        {
            return schedule_Activity(_C, _Type, _StartDateTime, _DurationMinutes, _Regarding,
                                     _Details, _ScheduleFor, false, false, 0);
        }




        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Contact _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            ActivityTemplate athis;

            athis = ac.actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                                            _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);

            athis.ActivityContacts.Add(_C);

            athis.Regarding = _Regarding;
            
            athis.Details = _Details;

            // Here _isTimeless is honoured. Several other overloads always set timeless.
            if (_isTimeless)
                athis.IsTimeless = true;
            else
                athis.IsTimeless = false;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }

            athis.Update();
           
            return athis;
        }

        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a company in a database.
        /// </summary>
        /// <param name="_C">The company for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Act.Framework.Companies.Company _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            ActivityTemplate athis;

            athis = ((ActivityManager)actfwk.Activities).CreateActivity(_Type, _StartDateTime,
                            _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);
            // Links the activity to the company only. No contacts are added.
            athis.SetCompanies(((Act.Framework.Companies.CompanyManager)actfwk.Companies).GetCompanyAsCompanyList(_C));
            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // The activity is always timeless in this overload, and _isTimeless is not read.
            athis.IsTimeless = true;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }

            athis.Update();

            return athis;
        }




        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for an opportunity in a database.
        /// </summary>
        /// <param name="_O">The opportunity for whom to schedule activity.</param>
        /// <param name="_LinkToContacts">Should the activity be linked to the opportunity contacts</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Opportunity _O, bool _LinkToContacts, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes,
            string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            ActivityTemplate athis = actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                                            _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);

            athis.SetOpportunities(actfwk.Opportunities.GetOpportunityAsOpportunityList(_O));

            bool linkToContacts = _LinkToContacts;
            ContactList oppContacts = null;

            // Contacts are copied from the opportunity at scheduling time. Later changes to the
            // opportunity's contacts do not reach this activity.
            if (linkToContacts)
            {
                oppContacts = _O.GetContacts(null);

                if (oppContacts != null && oppContacts.Count > 0)
                {
                    foreach (Contact c in oppContacts)
                        athis.ActivityContacts.Add(c);
                }
            }

            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // Always timeless here, whatever _isTimeless is.
            athis.IsTimeless = true;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }


            athis.Update();

            return athis;
        }


        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Contact _C, ActivityType _Type, DateTime
                                                 _StartDateTime, int _DurationMinutes, string _Regarding, string _Details,
                                                 User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes,
                                                 string _Location)
        {
            ActivityTemplate athis;

            athis = ac.actfwk.Activities.CreateActivity(_Type, _StartDateTime,
                                            _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);
            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // Always timeless here, whatever _isTimeless is.
            athis.IsTimeless = true;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }
            athis.ActivityContacts.Add(_C);

            athis.Location = _Location;

            athis.Update();

            return athis;
        }

        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Contact _C, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details,
                                                 User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes,
                                                 ActivityPriority _Priority, System.Nullable<System.Drawing.Color> colour)
        {
            ActivityTemplate athis = actfwk.Activities.CreateActivity(_Type, _StartDateTime, _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);

            athis.ActivityContacts.Add(_C);
            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // Always timeless here, whatever _isTimeless is.
            athis.IsTimeless = true;
            athis.IsAlarmed = _hasAlarm;

            if (_hasAlarm)
                athis.LeadMinutes = _AlarmLeadMinutes;

            // The priority is assigned as given, and the banner colour changes only when a colour
            // is supplied.
            athis.Priority = _Priority;
            if (colour != null)
                athis.BannerColor = (Color)colour;

            athis.Update();

            return athis;
        }

        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a contact in a database.
        /// </summary>
        /// <param name="_C">The contact for whom to schedule activity.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Contact _C, OpportunityList _Opportunities, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            ActivityTemplate athis;

            athis = ((ActivityManager)actfwk.Activities).CreateActivity(_Type, _StartDateTime,
                                            _StartDateTime.AddMinutes(_DurationMinutes), _ScheduleFor.ID);

            athis.ActivityContacts.Add(_C);

            // A null opportunity list leaves the activity linked to the contact only.
            if (_Opportunities != null)
                athis.SetOpportunities(_Opportunities);

            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // Always timeless here, whatever _isTimeless is.
            athis.IsTimeless = true;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }

            athis.Update();

            return athis;

        }


        /// <summary>
        /// C#-Action(Method): Schedule activity.
        /// Creates activity for given activity type for a group of contacts in a database.
        /// </summary>
        /// <param name="_G">The contact group for whom to schedule activity.</param>
        /// <param name="_Contacts">Contacts to link to the activity; when null the scheduling user's contact is linked.</param>
        /// <param name="_Type">Type of activity.</param>
        /// <param name="_StartDateTime">Start time for activity</param>
        /// <param name="_DurationMinutes"> Duration in minutes of the activity.</param>
        /// <param name="_Regarding">Regarding text of activity</param>
        /// <param name="_Details">Detail text of the activity</param>
        /// <param name="_ScheduleFor">Schedule activity for...</param>
        /// <returns>Activity template for activity object created</returns>
        public ActivityTemplate schedule_Activity(Group _G, ContactList _Contacts, ActivityType _Type, DateTime _StartDateTime, int _DurationMinutes, string _Regarding, string _Details, User _ScheduleFor, bool _isTimeless, bool _hasAlarm, int _AlarmLeadMinutes)
        {
            //Create activity.
            ActivityTemplate athis = ((ActivityManager)actfwk.Activities).CreateActivity(_Type, _StartDateTime,
                                                    _StartDateTime.AddMinutes(_DurationMinutes), (_ScheduleFor).ID);

            //Link to group in database associated with this activity.
            athis.SetGroups(actfwk.Groups.GetGroupAsGroupList(_G));

            athis.Regarding = _Regarding;
            athis.Details = _Details;
            // Always timeless here, whatever _isTimeless is.
            athis.IsTimeless = true;

            if (_hasAlarm)
            {
                athis.IsAlarmed = true;
                athis.LeadMinutes = _AlarmLeadMinutes;
            }
            else
            {
                athis.IsAlarmed = false;
            }

            // With no contact list, the scheduling user's own contact is linked, so the activity
            // always has at least one contact.
            if (_Contacts != null)
            {
                foreach (Contact cl in _Contacts)
                    athis.ActivityContacts.Add(cl);
            }
            else
            {
                athis.ActivityContacts.Add(_ScheduleFor.Contact);
            }

            athis.Update();

            return athis;
        }
        #endregion



        #region Activity Series
        /// <summary>
        /// Look for a ActivitySeries with given name in database.
        /// </summary>
        /// <param name="_SeriesName">Activity Series name</param>
        /// <returns>Activity Series object or null if not found.</returns>
        public ActivitySeries get_ActivitySeries(string _SeriesName)
        {
            ActivitySeriesList aSeries;
            ActivitySeries aS = null;

            //Load list of all ActivitySeries.
            aSeries = actfwk.ActivitySeries.GetActivitySeriesTemplates();

            //Look for the series we want.
            foreach (ActivitySeries tmpAS in aSeries)
                if (tmpAS.Name == _SeriesName)
                {
                   aS = tmpAS;
                   break;
                }

            return aS;
        }

        /// <summary>
        /// Schedule an instance of a given series for the given contact list.
        /// </summary>
        /// <param name="_SeriesName">Activity Series name</param>
        /// <param name="_Contacts">Contacts to which to apply this series</param>
        /// <param name="_AnchorDate">Date to schedule out this series from</param>
        public void schedule_ActivitySeries(User _RecordManager, string _SeriesName, ContactList _Contacts, DateTime _AnchorDate)
        {

            //Load and look for the series we want.
            if (actfwk.ActivitySeries.ActivitySeriesNameExists(_SeriesName))
            {
                // The name check above and this lookup both have to succeed. Otherwise nothing is
                // scheduled and no error is raised.
                ActivitySeries aS = get_ActivitySeries(_SeriesName);
                if (aS != null)
                {
                    for (int i = 0; i < aS.Items.Count; i++)
                    {
                        //Assign the first record manager as the organizer
                        if (aS.Items[i].Organizer == null)
                            aS.Items[i].Organizer = actfwk.CalendarDelegates.GetCalendarDelegateGrantorByAccessorId(_RecordManager.ID);

                        //Clear any existing contacts (should be clean anyway)
                        aS.Items[i].ActivityContacts.Clear();

                        //Add contacts pointed to by target list.
                        foreach (Contact c in _Contacts)
                            aS.Items[i].ActivityContacts.Add(c);
                    }

                    //Activate the series to schedule individual activities for each contact.
                    //Try to schedule series, relative to anchor date.
                    actfwk.ActivitySeries.ScheduleActivitySeries(aS, _AnchorDate);
                }
            }
        }

        /// <summary>
        /// Schedule an instance of a given series for the given contact list.
        /// </summary>
        /// <param name="_SeriesName">Activity Series name</param>
        /// <param name="_Contacts">Contacts to which to apply this series</param>
        /// <param name="_AnchorDate">Date to schedule out this series from</param>
        public void schedule_ActivitySeries(User _RecordManager, string _SeriesName, string _SeriesID, ContactList _Contacts, DateTime _AnchorDate)
        {
            if (actfwk.ActivitySeries.ActivitySeriesNameExists(_SeriesName))
            {
                ActivitySeries aS = get_ActivitySeries(_SeriesName);
                if (aS != null)
                {
                    for (int i = 0; i < aS.Items.Count; i++)
                    {
                        //Leave the name or prepend with SeriesId
                        if (!string.IsNullOrEmpty(_SeriesID))
                        {
                            // A leading "-" in the item's regarding text is replaced by the series
                            // ID, for example "-Call" with ID "S1" becomes "S1Call". Any other
                            // text gets the ID, a spaced dash and the text, so "Call" becomes "S1
                            // - Call". This changes the loaded template items in place before
                            // scheduling.
                            if (aS.Items[i].Regarding.StartsWith("-"))  //put the _SeriesId at the beginning instead of the '-'
                                aS.Items[i].Regarding = string.Format("{0}{1}", _SeriesID, aS.Items[i].Regarding.Substring(1));
                            else
                                aS.Items[i].Regarding = _SeriesID + " - " + aS.Items[i].Regarding; // put the _SeriesId at the beginning         
                        }

                        //Assign the record manager as the organizer
                        if (aS.Items[i].Organizer == null)
                            aS.Items[i].Organizer = actfwk.CalendarDelegates.GetCalendarDelegateGrantorByAccessorId(_RecordManager.ID);

                        // Clearing first means every item ends up with exactly the given contacts.
                        aS.Items[i].ActivityContacts.Clear();

                        //Add contact pointed to by target
                        foreach (Contact c in _Contacts)
                            aS.Items[i].ActivityContacts.Add(c);
                    }

                    //Activate the series to schedule individual activities for each contact.
                    //Try to schedule series, relative to anchor date.
                    actfwk.ActivitySeries.ScheduleActivitySeries(aS, _AnchorDate);
                }
            }
        }

        #endregion

        #region Delete Activities

        /// <summary>
        /// C#-Action(Method): Delete the given activity for a
        /// contact in a database.
        /// </summary>
        /// <param name="ACTIVITY">Activity to delete.</param>
        public void delete_Activity(Activity ACTIVITY)
        {
            //Only delete if activity has not been cleared (completed.)
            if (ACTIVITY.IsCleared == false)
            {
                //Delete this acitvity.
                actfwk.Activities.DeleteActivity(ACTIVITY, actfwk.CalendarDelegates.UserAsDelegationGrantor(), true);
            }
        }

        /// <summary>
        /// C#-Action(Method): Delete all activities for given activity series thus far.
        /// </summary>
        /// <param name="_Contacts">List of affected contacts.</param>
        /// <param name="_SeriesKey">The guid key used to identify the actvities associated
        /// with the activity series. </param>
        public void delete_ActivitySeries_OpenActivities(ContactList _Contacts, Guid _SeriesKey)
        {
            // Deletion runs with the current user as delegation grantor for every contact in the
            // list.
            CalendarDelegateGrantor calDelg = actfwk.CalendarDelegates.UserAsDelegationGrantor();

            //Iterate over all contacts affected by this series.
            IActivityFilterCriteria[] actFilters = new IActivityFilterCriteria[1];
            actFilters[0] = new ActivityInFilterCriteria(new ActivityFieldDescriptor(ActivityField.IsCleared),
                                                new bool[] { false });

            ActivitySortCriteria actSort = new ActivitySortCriteria(
                                                new ActivityFieldDescriptor(ActivityField.ScheduledDateTime),
                                                ListSortDirection.Ascending);

            foreach (Contact c in _Contacts)
            {
                //Filter on open activities (as opposed to cleared ones), scheduled for this contact.
                ActivityList actL = actfwk.Activities.GetActivitiesForContact(
                                                        actSort,
                                                        actFilters,
                                                        c, FirstInstanceRestriction.AnyInstance);
                // The open-activity filter is rechecked below, and only activities whose applied
                // series ID equals _SeriesKey are deleted.
                int count = actL.Count;

                foreach (Activity a in actL)
                {
                    bool bDelete = false;

                    if (a.IsCleared == false) // should already be true due to filter
                        bDelete = true;

                    // Activities from other series, or from no series, are kept.
                    if (bDelete && a.ActivitySeriesAppliedId == _SeriesKey)
                    {
                        actfwk.Activities.DeleteActivity(a, calDelg, true);
                    }
                }
            }
        }

        /// <summary>
        /// C#-Action(Method): Clear all activities for given activity series thus far.
        /// </summary>
        /// <param name="_Contacts">List of affected contacts.</param>
        /// <param name="_SeriesID">The id used to identify the actvities associated
        /// with the activity series. </param>
        public void clear_ActivitySeriesActivities(ContactList _Contacts, string _SeriesID)
        {
            // Open activities are matched by regarding prefix and deleted, not marked cleared,
            // using the current user as grantor.
            CalendarDelegateGrantor calDelg = actfwk.CalendarDelegates.UserAsDelegationGrantor();

            //Iterate over all contacts affected by this series.
            IActivityFilterCriteria[] actFilters = new IActivityFilterCriteria[1];
            actFilters[0] = new ActivityInFilterCriteria(new ActivityFieldDescriptor(ActivityField.IsCleared),
                                                new bool[] { false });

            ActivitySortCriteria actSort = new ActivitySortCriteria(
                                                new ActivityFieldDescriptor(ActivityField.ScheduledDateTime),
                                                ListSortDirection.Ascending);

            foreach (Contact c in _Contacts)
            {
                //Filter on open activities (as opposed to cleared ones), scheduled for this contact.
                ActivityList actL = actfwk.Activities.GetActivitiesForContact(
                                                        actSort,
                                                        actFilters,
                                                        c, FirstInstanceRestriction.AnyInstance);
                int count = actL.Count;

                foreach (Activity a in actL)
                {
                    bool bDelete = false;

                    if (a.IsCleared == false)
                    {
                        // An open activity is deleted when its regarding text passes these prefix
                        // checks; the series ID test below runs only when this first check is
                        // false.
                        bDelete = !string.IsNullOrEmpty(_SeriesID) &&
                                            a.Regarding.StartsWith(_SeriesID);

                        if (bDelete == false)
                        {
                            bDelete = a.Regarding.StartsWith("-" + _SeriesID + "-");
                        }
                    }

                    if (bDelete)
                    {
                        actfwk.Activities.DeleteActivity(a, calDelg, true);
                    }
                }
            }
        }


        #endregion
    }
}
