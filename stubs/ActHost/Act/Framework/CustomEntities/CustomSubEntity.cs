// Stand-in for the CRM SDK's record of a custom table that hangs under a contact, company, group or opportunity.
namespace Act.Framework.CustomEntities
{
    public class CustomSubEntity : CustomEntity
    {
        /// <summary>The record's values by field name.</summary>
        public MutableEntities.MutableEntityFields CustomSubEntityFields => new MutableEntities.MutableEntityFields(this);

        /// <summary>Links the record to these contacts instead of its current ones.</summary>
        public void SetContacts(Contacts.ContactList contacts) => SetLinks(DataStore.Contact, contacts);
    }
}
