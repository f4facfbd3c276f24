// Stand-in for the CRM SDK's editable record: field values in memory until Update saves them, and its links to other records.
using System;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using Act.Shared.Collections;

namespace Act.Framework.MutableEntities
{
    public abstract class MutableEntity : Entity, IDisposable
    {
        internal MutableEntityManager Manager { get; set; }

        /// <summary>True until the record is first saved.</summary>
        public bool IsNew { get; internal set; }

        public DateTime CreateDate => GetDate("CREATEDATE");
        public DateTime EditDate => GetDate("EDITDATE");

        /// <summary>The id of the user who manages the record (its creator until set).</summary>
        public Guid RecordManagerID => Get("RECORDMANAGERID") as Guid? ?? Guid.Empty;

        public void SetRecordManager(Users.User user) => Set("RECORDMANAGERID", user.ID);

        /// <summary>The record's manager, and the names of the users who made it and last changed it.</summary>
        public Users.User RecordManager => Manager.Framework.Users.GetUser(RecordManagerID);
        public string RecordCreator => GetString("CREATEUSER");
        public string LastEditedBy => GetString("EDITUSER");

        /// <summary>Who may see the record; a Limited record only its accessors (see ContactManager.SetAccessors).</summary>
        public AccessType AccessType { get { return Get("ACCESSTYPE") as AccessType? ?? AccessType.Public; } set { Set("ACCESSTYPE", value); } }

        public bool IsLimitedAccess() => AccessType == AccessType.Limited;

        /// <summary>Links the record to these companies instead of its current ones.</summary>
        public void SetCompanies(CompanyList companies) => SetLinks(DataStore.Company, companies);

        /// <summary>Links the record to these opportunities instead of its current ones.</summary>
        public void SetOpportunities(OpportunityList opportunities) => SetLinks(DataStore.Opportunity, opportunities);

        /// <summary>Links the record to these groups instead of its current ones.</summary>
        public void SetGroups(GroupList groups) => SetLinks(DataStore.Group, groups);

        /// <summary>Removes the record's links to records of one kind.</summary>
        public void ClearContacts() => SetLinks(DataStore.Contact, null);
        public void ClearCompanies() => SetLinks(DataStore.Company, null);
        public void ClearGroups() => SetLinks(DataStore.Group, null);
        public void ClearOpportunities() => SetLinks(DataStore.Opportunity, null);

        /// <summary>Lets the record go; a record in memory holds nothing to release.</summary>
        public void Dispose() { }

        /// <summary>Saves the record's field values to the database.</summary>
        public virtual void Update()
        {
            Manager.Save(this);
        }

        public virtual void Delete()
        {
            Manager.Remove(this);
        }

        /// <summary>The contacts linked to this record.</summary>
        public ContactList GetContacts(SortCriteria[] sortCriteria = null)
        {
            ContactManager m = Manager.Framework.Contacts;
            return new ContactList(m.Fetch<Contact>(Manager.Store.Linked(ID, DataStore.Contact), sortCriteria), m.GetMutableEntityFieldDescriptors());
        }

        public CompanyList GetCompanies(SortCriteria[] sortCriteria = null)
        {
            CompanyManager m = Manager.Framework.Companies;
            return new CompanyList(m.Fetch<Company>(Manager.Store.Linked(ID, DataStore.Company), sortCriteria), m.GetMutableEntityFieldDescriptors());
        }

        public GroupList GetGroups(SortCriteria[] sortCriteria = null)
        {
            GroupManager m = Manager.Framework.Groups;
            return new GroupList(m.Fetch<Group>(Manager.Store.Linked(ID, DataStore.Group), sortCriteria), m.GetMutableEntityFieldDescriptors());
        }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria = null)
        {
            OpportunityManager m = Manager.Framework.Opportunities;
            return new OpportunityList(m.Fetch<Opportunity>(Manager.Store.Linked(ID, DataStore.Opportunity), sortCriteria), m.GetMutableEntityFieldDescriptors());
        }

        /// <summary>Links this record to others (both ways); links are kept at once, not on Update.</summary>
        internal void LinkTo(EntityList records)
        {
            if (records == null) return;
            foreach (Entity e in records.Items) Manager.Store.Link(ID, e.ID);
        }

        internal void LinkTo(Entity record)
        {
            if (record != null) Manager.Store.Link(ID, record.ID);
        }

        /// <summary>Replaces this record's links to the records of one table with links to these records.</summary>
        internal void SetLinks(string table, EntityList records)
        {
            foreach (Guid other in Manager.Store.Linked(ID, table)) Manager.Store.Unlink(ID, other);
            LinkTo(records);
        }
    }
}
