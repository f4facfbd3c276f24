// Stand-in for the CRM SDK's record of a custom table that hangs under a contact, company, group or opportunity.
namespace Act.Framework.CustomEntities
{
    public class CustomSubEntity : CustomEntity
    {
        /// <summary>The record's values by field name.</summary>
        public MutableEntities.MutableEntityFields CustomSubEntityFields => new MutableEntities.MutableEntityFields(this);

        /// <summary>Links the record to these contacts instead of its current ones.</summary>
        public void SetContacts(Contacts.ContactList contacts) => SetLinks(DataStore.Contact, contacts);

        // The record's ID and its links under the names 037's grid uses (setting a list replaces the links of its kind).
        public System.Guid OID => ID;
        public Contacts.ContactList ContactLinks { get { return GetContacts(); } set { SetContacts(value); } }
        public Companies.CompanyList CompanyLinks { get { return GetCompanies(); } set { SetCompanies(value); } }
        public Groups.GroupList GroupLinks { get { return GetGroups(); } set { SetGroups(value); } }
        public Opportunities.OpportunityList OpportunityLinks { get { return GetOpportunities(); } set { SetOpportunities(value); } }
        public Contacts.ContactList GetContactLinks(Act.Shared.Collections.SortCriteria[] sortCriteria) => GetContacts(sortCriteria);
        public Opportunities.OpportunityList GetOpportunityLinks(Act.Shared.Collections.SortCriteria[] sortCriteria) => GetOpportunities(sortCriteria);
    }
}
