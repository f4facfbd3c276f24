// Stand-in for the CRM desktop program's lookup commands: a list of contacts becomes the current lookup.
using Act.Framework.Contacts;

namespace Act.UI.Lookups
{
    public class UILookupManager
    {
        private readonly ActApplication application;

        internal UILookupManager(ActApplication application)
        {
            this.application = application;
        }

        /// <summary>Makes the contacts the current contact list (the lookup) and the first of them the current contact.</summary>
        public void LookupContactList(ContactList contacts)
        {
            application.ActFramework.CurrentLookupContactList = contacts;
            application.ApplicationState.SetCurrentContactList(contacts);
        }
    }
}
