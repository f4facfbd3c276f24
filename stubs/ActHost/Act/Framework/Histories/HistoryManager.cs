// Stand-in for the CRM SDK's history manager: records what happened, linked to the records it concerns, and lists it.
using System;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Shared.Collections;

namespace Act.Framework.Histories
{
    public class HistoryManager : MutableEntityManager
    {
        internal HistoryManager(ActFramework framework) : base(framework, DataStore.History) { }

        internal override MutableEntity NewEntity() => new History();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new HistoryFieldDescriptor(column);

        /// <summary>A blank history; it is saved by Update.</summary>
        public History CreateHistory() => Create<History>();

        public History CreateHistory(Contact contact, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details, Attachment attachment = null)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(contact);
            return h;
        }

        public History CreateHistory(ContactList contacts, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details, Attachment attachment = null)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(contacts);
            return h;
        }

        /// <summary>A history for the contacts and groups (either may be null), saved at once.</summary>
        public History CreateHistory(ContactList contacts, GroupList groups, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details) =>
            CreateHistory(contacts, groups, (CompanyList)null, activityId, type, isPrivate, start, end, regarding, details, null);

        public History CreateHistory(Group group, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details, Attachment attachment, Guid userId)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(group);
            return h;
        }

        public History CreateHistory(ContactList contacts, GroupList groups, Company company, Guid activityId, HistoryType type, bool isPrivate,
            DateTime start, DateTime end, string regarding, string details, Attachment attachment)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(contacts);
            h.LinkTo(groups);
            h.LinkTo(company);
            return h;
        }

        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, Opportunity opportunity, Guid activityId,
            HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details, Attachment attachment, Guid userId)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(contacts);
            h.LinkTo(groups);
            h.LinkTo(companies);
            h.LinkTo(opportunity);
            return h;
        }

        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, OpportunityList opportunities, Guid activityId,
            HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details, Attachment attachment,
            Guid userId, Guid managerId)
        {
            History h = New(activityId, type, isPrivate, start, end, regarding, details, attachment);
            h.LinkTo(contacts);
            h.LinkTo(groups);
            h.LinkTo(companies);
            h.LinkTo(opportunities);
            return h;
        }

        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, Guid activityId, HistoryType type, bool isPrivate,
            DateTime start, DateTime end, string regarding, string details, Attachment attachment) =>
            CreateHistory(contacts, groups, companies, (OpportunityList)null, activityId, type, isPrivate, start, end, regarding, details, attachment, Guid.Empty, Guid.Empty);

        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, Guid activityId, HistoryType type, bool isPrivate,
            DateTime start, DateTime end, string regarding, string details, Attachment attachment, Guid userId) =>
            CreateHistory(contacts, groups, companies, (OpportunityList)null, activityId, type, isPrivate, start, end, regarding, details, attachment, userId, Guid.Empty);

        public History CreateHistory(GroupList groups, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details, Attachment attachment, Guid userId) =>
            CreateHistory(null, groups, null, (OpportunityList)null, activityId, type, isPrivate, start, end, regarding, details, attachment, userId, Guid.Empty);

        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, OpportunityList opportunities, Guid activityId,
            HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details, Attachment attachment, Guid userId) =>
            CreateHistory(contacts, groups, companies, opportunities, activityId, type, isPrivate, start, end, regarding, details, attachment, userId, Guid.Empty);

        /// <summary>A history with these values, saved at once.</summary>
        private History New(Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end, string regarding, string details, Attachment attachment)
        {
            History h = Create<History>();
            h.HistoryType = type;
            h.IsPrivate = isPrivate;
            h.StartTime = start;
            h.EndTime = end;
            h.Regarding = regarding;
            h.Details = details;
            h.Attachment = attachment;
            if (activityId != Guid.Empty) h.Set("ACTIVITYID", activityId);
            h.Update();
            return h;
        }

        public HistoryList GetHistories(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        /// <summary>The histories linked to a record.</summary>
        public HistoryList GetHistories(SortCriteria[] sortCriteria, MutableEntity record) => List(Store.Linked(record.ID, TableName).ToArray(), sortCriteria);

        public HistoryList GetHistoriesByID(SortCriteria[] sortCriteria, Guid[] ids) => List(ids, sortCriteria);

        /// <summary>The histories linked to a record (the stand-in's links are all direct) that pass the filters.</summary>
        public HistoryList GetHistories(SortCriteria[] sortCriteria, MutableEntity record, ComponentModel.AggregationType aggregation, IFilterCriteria[] filters, bool option) =>
            new HistoryList(Filter(Fetch<History>(Store.Linked(record.ID, TableName), sortCriteria), filters), GetMutableEntityFieldDescriptors());

        /// <summary>A history is recorded by the user who saves it first.</summary>
        internal override void Save(MutableEntity entity)
        {
            if (entity.Get("CREATEUSERID") == null) entity.Set("CREATEUSERID", Framework.CurrentUser.ID);
            base.Save(entity);
        }

        public HistoryType[] GetHistoryTypes() => Store.HistoryTypes.ToArray();

        /// <summary>The results (history types) of an activity type.</summary>
        public HistoryType[] GetHistoryTypes(Activities.ActivityType activityType, bool option1, bool option2 = false) =>
            Store.HistoryTypes.Where(t => t.ActivityTypeId == activityType.ActivityTypeId).ToArray();

        /// <summary>The regarding texts offered for the history type: the pick list named as the type, or null.</summary>
        public PickLists.PickList GetPicklistForHistoryType(HistoryType type) => Framework.PickLists.GetPickListByName(type.Name);

        /// <summary>The histories recorded when the activity was cleared.</summary>
        public HistoryList GetHistories(Activities.Activity activity) =>
            new HistoryList(Fetch<History>(null, null).Where(h => h.ActivityClearedId == activity.ID), GetMutableEntityFieldDescriptors());

        public HistoryList GetHistories(SortCriteria[] sortCriteria, MutableEntity record, IFilterCriteria[] filters, bool option) =>
            GetHistories(sortCriteria, record, ComponentModel.AggregationType.Direct, filters, option);

        /// <summary>A history for the contact, recorded by one user and managed by another, saved at once.</summary>
        public History CreateHistory(Contact contact, Guid activityId, HistoryType type, bool isPrivate, DateTime start, DateTime end,
            string regarding, string details, Attachment attachment, Guid userId, Guid managerId)
        {
            History h = Create<History>();
            h.HistoryType = type;
            h.IsPrivate = isPrivate;
            h.StartTime = start;
            h.EndTime = end;
            h.Regarding = regarding;
            h.Details = details;
            h.Attachment = attachment;
            if (activityId != Guid.Empty) h.Set("ACTIVITYID", activityId);
            h.Set("CREATEUSERID", userId);
            h.Set("RECORDMANAGERID", managerId);
            h.LinkTo(contact);
            h.Update();
            return h;
        }

        /// <summary>All history types (the stand-in has no hidden or inactive ones, so the flags are not used).</summary>
        public HistoryType[] GetHistoryTypes(bool option1, bool option2) => GetHistoryTypes();

        /// <summary>The history type of that name, or null.</summary>
        public HistoryType GetHistoryType(string name) => Store.HistoryTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public HistoryType GetHistoryType(int id) => Store.HistoryTypes.FirstOrDefault(t => t.HistoryTypeId == id);

        public HistoryFieldDescriptor GetFieldDescriptor(string name) => (HistoryFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        internal HistoryList List(Guid[] ids, SortCriteria[] sortCriteria) => new HistoryList(Fetch<History>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
