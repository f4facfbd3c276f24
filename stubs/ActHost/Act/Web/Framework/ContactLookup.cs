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

        public ContactList CurrentContactList => framework.Contacts.GetContacts(null);
    }
}
