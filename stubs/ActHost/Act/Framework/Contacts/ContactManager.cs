// Stand-in for the CRM SDK's contact manager: creates, finds, lists and describes contact records of the in-memory database.
using System;
using System.Linq;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Contacts
{
    public class ContactManager : MutableEntityManager
    {
        internal ContactManager(ActFramework framework) : base(framework, DataStore.Contact) { }

        internal override MutableEntity NewEntity() => new Contact();
        internal override MutableEntityFieldDescriptor NewDescriptor(StoreColumn column) => new ContactFieldDescriptor(column);

        public Contact CreateContact() => Create<Contact>();

        /// <summary>A new contact with the company's name in its company field (not yet saved, not yet linked).</summary>
        public Contact CreateContactFromCompany(Companies.Company company)
        {
            Contact contact = CreateContact();
            contact.Company = company?.Name;
            return contact;
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria = null) => List(null, sortCriteria);

        public ContactList GetContactsByID(SortCriteria[] sortCriteria, params Guid[] ids) => List(ids, sortCriteria);

        /// <summary>The ids of the contacts one of whose e-mail fields holds the address (without case).</summary>
        public Guid[] GetContactsByEmailAddress(string emailAddress) => Framework.Lookups.LookupContactsReplace(new[] { new Lookups.Criteria(Lookups.LogicalOperator.None, 0, 0,
            new Lookups.CriteriaColumn(TableName, Lookups.LookupManager.AnyAddress), Lookups.OperatorEnum.Equal, emailAddress) }, true, true).Ids;

        /// <summary>The users' own contact records.</summary>
        public ContactList GetContactsUsers(SortCriteria[] sortCriteria) => List(Store.Users.Select(u => u.ContactID).Where(id => id != Guid.Empty).ToArray(), sortCriteria);

        /// <summary>The company record the contact is linked to, or null.</summary>
        public Companies.Company GetLinkedCompany(Contact contact) => contact.CompanyID == Guid.Empty ? null : Framework.Companies.FetchOne<Companies.Company>(contact.CompanyID);

        public ContactFieldDescriptor GetContactFieldDescriptor(string name, FieldNameType nameType) => GetContactFieldDescriptor(name);

        public ContactFieldDescriptor[] GetContactFieldDescriptors(Database.FieldDataType[] types) => Descriptors(types).Cast<ContactFieldDescriptor>().ToArray();

        /// <summary>The fields of secondary contacts (contact records linked to a contact): the contact fields.</summary>
        public ContactFieldDescriptor[] GetSecondaryContactFieldDescriptors() => GetContactFieldDescriptors();

        /// <summary>Every user and team that can be given access to a record.</summary>
        public MutableEntities.Accessor[] GetAccessors() =>
            Store.Users.Select(u => new MutableEntities.Accessor(u.ID, u.DisplayName, MutableEntities.AccessorType.user))
                .Concat(Store.Teams.Select(t => new MutableEntities.Accessor(t.ID, t.Name, MutableEntities.AccessorType.team))).ToArray();

        public MutableEntities.Accessor[] GetAccessors(Guid[] ids) => GetAccessors().Where(a => ids.Contains(a.ID)).ToArray();

        /// <summary>Gives these users and teams access to the (limited-access) record.</summary>
        public void SetAccessors(MutableEntity record, MutableEntities.Accessor[] accessors)
        {
            record.Set("ACCESSORS", accessors.Select(a => a.ID).ToArray());
            Save(record);
        }

        public ContactList GetContactAsContactList(Contact contact) => List(new[] { contact.ID }, null);

        /// <summary>The secondary contacts of a contact: the contact records linked to it.</summary>
        public ContactList GetSecondaryContacts(SortCriteria[] sortCriteria, Contact parent) => List(Store.Linked(parent.ID, TableName).ToArray(), sortCriteria);

        /// <summary>The current user's own contact record, or null.</summary>
        public Contact GetMyRecord() => Framework.Users.GetMyRecord(null);

        public ContactFieldDescriptor[] GetContactFieldDescriptors() => GetMutableEntityFieldDescriptors().Cast<ContactFieldDescriptor>().ToArray();

        public ContactFieldDescriptor GetContactFieldDescriptor(string name) => (ContactFieldDescriptor)GetMutableEntityFieldDescriptor(name);

        public ContactFieldDescriptor GetContactFieldDescriptor(string name, bool isRealName) => GetContactFieldDescriptor(name);

        public ContactFieldDescriptor GetFieldDescriptor(string name) => GetContactFieldDescriptor(name);

        /// <summary>What the user may do with contacts: a Browse or Restricted user may only read them.</summary>
        public ContactPermission ContactPermission
        {
            get
            {
                string role = Framework.CurrentUser.Role.Name;
                return role == "Browse" || role == "Restricted" ? ContactPermission.Read
                    : ContactPermission.Read | ContactPermission.Create | ContactPermission.Edit | ContactPermission.Delete;
            }
        }

        public ContactNameParser ContactNameParser { get; } = new ContactNameParser();

        /// <summary>The records of the list that are tagged in it.</summary>
        public ContactList GetTaggedContacts(SortCriteria[] sortCriteria, ContactList contacts) =>
            List(contacts.TaggedItems.Ids.Where(id => contacts.IndexOfKey(id) >= 0).ToArray(), sortCriteria);

        internal ContactList List(Guid[] ids, SortCriteria[] sortCriteria) => new ContactList(Fetch<Contact>(ids, sortCriteria), GetMutableEntityFieldDescriptors());
    }
}
