// Stand-in for the CRM desktop program's opportunity commands: a new opportunity for the current contact.
using Act.Framework.Opportunities;

namespace Act.UI.Opportunities
{
    public class UIOpportunityManager
    {
        private readonly ActApplication application;

        internal UIOpportunityManager(ActApplication application)
        {
            this.application = application;
        }

        public Opportunity CurrentOpportunity { get { return application.ApplicationState.CurrentOpportunity; } set { application.ApplicationState.CurrentOpportunity = value; } }

        public void ShowOpportunityDetailView() => application.LoadView("Act.UI.IOpportunityDetailView");
        public void ShowOpportunityListView() => application.LoadView("Act.UI.IOpportunityListView");

        /// <summary>Creates an opportunity linked to the current contact and makes it the current one (the command URN names where it was asked for).</summary>
        public void NewOpportunity(string commandUrn)
        {
            Opportunity opportunity = application.ActFramework.Opportunities.CreateOpportunity();
            opportunity.Name = "New Opportunity";
            opportunity.Update();
            if (application.ApplicationState.CurrentContact != null) opportunity.LinkTo(application.ActFramework.Contacts.GetContactAsContactList(application.ApplicationState.CurrentContact));
            application.ApplicationState.CurrentOpportunity = opportunity;
        }
    }
}
