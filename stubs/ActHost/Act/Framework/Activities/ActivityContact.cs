// Stand-in for the CRM SDK's contact an activity is scheduled with.
using Act.Framework.Contacts;

namespace Act.Framework.Activities
{
    public class ActivityContact
    {
        internal ActivityContact(Contact contact)
        {
            Contact = contact;
        }

        public Contact Contact { get; }
        public string FirstName => Contact.FirstName;
        public string LastName => Contact.LastName;
        public string FullName => Contact.FullName;
    }
}
