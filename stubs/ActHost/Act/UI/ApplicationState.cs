// Stand-in for the CRM desktop program's state: the current record and record list of each kind.
using System;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Opportunities;

namespace Act.UI
{
    /// <summary>At log-on the host makes every record of a kind its current list and the first one its current record.</summary>
    public class ApplicationState
    {
        private readonly ActApplication application;
        private Contact currentContact;
        private Company currentCompany;

        internal ApplicationState(ActApplication application)
        {
            this.application = application;
        }

        public ContactList CurrentContactList { get; private set; }
        public CompanyList CurrentCompanyList { get; set; }
        public GroupList CurrentGroupList { get; set; }
        public OpportunityList CurrentOpportunities { get; private set; }
        public OpportunityList CurrentOpportunityList { get { return CurrentOpportunities; } set { CurrentOpportunities = value; } }
        public Group CurrentGroup { get; internal set; }
        public Opportunity CurrentOpportunity { get; internal set; }

        public Contact CurrentContact
        {
            get { return currentContact; }
            internal set { currentContact = value; application.OnCurrentContactChanged(); }
        }

        public Company CurrentCompany
        {
            get { return currentCompany; }
            internal set { currentCompany = value; application.OnCurrentCompanyChanged(); }
        }

        public event EventHandler LayoutLoaded;
        public event EventHandler LayoutChanged;

        /// <summary>Makes the list (found by the source named) the current contact list, its first record the current contact.</summary>
        public void SetCurrentContactList(ContactList list, IContactSource source = null)
        {
            CurrentContactList = list;
            CurrentContact = list != null && list.Count > 0 ? list[0] : null;
        }

        internal void Load()
        {
            var fw = application.ActFramework;
            CurrentCompanyList = fw.Companies.GetCompanies();
            CurrentGroupList = fw.Groups.GetGroups();
            CurrentOpportunities = fw.Opportunities.GetOpportunities();
            CurrentGroup = CurrentGroupList.Count > 0 ? CurrentGroupList[0] : null;
            CurrentOpportunity = CurrentOpportunities.Count > 0 ? CurrentOpportunities[0] : null;
            CurrentCompany = CurrentCompanyList.Count > 0 ? CurrentCompanyList[0] : null;
            SetCurrentContactList(fw.Contacts.GetContacts());
            LayoutLoaded?.Invoke(application, EventArgs.Empty);
        }

        internal void Clear()
        {
            CurrentContactList = null;
            CurrentCompanyList = null;
            CurrentGroupList = null;
            CurrentOpportunities = null;
            CurrentGroup = null;
            CurrentOpportunity = null;
            currentContact = null;
            currentCompany = null;
        }
    }
}
