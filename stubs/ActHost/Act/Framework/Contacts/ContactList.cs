// Stand-in for the CRM SDK's list of contact records.
using System.Collections.Generic;
using System.ComponentModel;
using Act.Framework.MutableEntities;

namespace Act.Framework.Contacts
{
    public class ContactList : MutableEntityList
    {
        internal ContactList(IEnumerable<Contact> items, PropertyDescriptor[] fields) : base(items, fields) { }

        public Contact this[int index] => (Contact)Items[index];
    }
}
