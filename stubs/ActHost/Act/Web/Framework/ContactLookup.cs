// Stand-in for the CRM web program's contact lookup of a session: the contacts the user is looking at (all, as after log-on).
using Act.Framework;
using Act.Framework.Contacts;

namespace Act.Web.Framework
{
    public class ContactLookup
    {
        private readonly ActFramework framework;

        internal ContactLookup(ActFramework framework)
        {
            this.framework = framework;
        }

        private ContactList current;

        /// <summary>The contacts of the current lookup: all contacts until a lookup is set.</summary>
        public ContactList CurrentContactList => current ?? framework.Contacts.GetContacts(null);

        /// <summary>The name of the current lookup (null for an unnamed one).</summary>
        public string CurrentLookupName { get; private set; }

        /// <summary>Makes these contacts the current lookup, as the contact list view then shows them.</summary>
        public void SetCurrentContactList(ContactList contacts, string lookupName)
        {
            current = contacts;
            CurrentLookupName = lookupName;
        }
    }
}
