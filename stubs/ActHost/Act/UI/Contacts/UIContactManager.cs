// Stand-in for the CRM desktop program's contact commands: show a contact, the contact detail or list view, duplicate a contact.
using System.Linq;
using Act.Framework.Contacts;

namespace Act.UI.Contacts
{
    public class UIContactManager
    {
        private readonly ActApplication application;

        internal UIContactManager(ActApplication application)
        {
            this.application = application;
        }

        /// <summary>Makes the contact the current one (in the current list when it is there, else alone) and shows its detail view.</summary>
        public void ShowContact(Contact contact)
        {
            ContactList list = application.ApplicationState.CurrentContactList;
            if (list == null || !list.Contains(contact)) list = application.ActFramework.Contacts.GetContactAsContactList(contact);
            application.ApplicationState.SetCurrentContactList(list);
            application.ApplicationState.CurrentContact = list.Cast<Contact>().First(c => c.ID == contact.ID);
            ShowDetailView();
        }

        /// <summary>Loads the contact detail view; when it is loaded already, it just shows the current contact.</summary>
        public void ShowDetailView()
        {
            if (application.CurrentViewName != "Act.UI.IContactDetailView") application.LoadView("Act.UI.IContactDetailView");
        }

        public void ShowListView() => application.LoadView("Act.UI.IContactListView");

        public void ShowContactDetailView() => ShowDetailView();
        public void ShowContactListView() => ShowListView();

        /// <summary>Creates a new contact with the contact's company and company fields, makes it the current contact and shows it.</summary>
        public void DuplicateContact(Contact contact, out Contact duplicate)
        {
            duplicate = application.ActFramework.Contacts.CreateContact();
            duplicate.Company = contact.Company;
            duplicate.Update();
            duplicate.SetCompanyLink(application.ActFramework.Companies.GetCompaniesByStaticContact(contact, null).Cast<Framework.Companies.Company>().FirstOrDefault());
            duplicate.Update();
            ShowContact(duplicate);
        }
    }
}
