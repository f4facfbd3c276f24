// Stand-in for the CRM SDK's group record: a named set of contacts.
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;

namespace Act.Framework.Groups
{
    public class Group : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }

        /// <summary>Makes the group a sub-group of that group (kept on Update).</summary>
        public void SetParent(Group parent) => Set("PARENTID", parent?.ID);

        public bool HasSubGroups => Manager.Framework.Groups.GetSubGroups(this, null).Count > 0;

        /// <summary>The contacts that are members of the group by name (the stand-in has no query-based members).</summary>
        public ContactList GetStaticContacts(SortCriteria[] sortCriteria) => GetContacts(sortCriteria);

        public void AppendStaticContacts(ContactList contacts) => LinkTo(contacts);

        public void SetStaticContacts(ContactList contacts) => SetLinks(DataStore.Contact, contacts);

        public void ClearStaticContacts() => SetLinks(DataStore.Contact, null);
    }
}
