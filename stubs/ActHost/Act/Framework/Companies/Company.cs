// Stand-in for the CRM SDK's company record.
using Act.Framework.MutableEntities;

namespace Act.Framework.Companies
{
    public class Company : MutableEntity
    {
        public string Name { get { return GetString("NAME"); } set { Set("NAME", value); } }

        /// <summary>The contacts linked to the company.</summary>
        public Contacts.ContactList GetLinkedContacts(Act.Shared.Collections.SortCriteria[] sortCriteria) => GetContacts(sortCriteria);
    }
}
