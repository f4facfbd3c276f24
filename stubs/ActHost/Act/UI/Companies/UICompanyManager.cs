// Stand-in for the CRM desktop program's company commands: show a company in the company detail view.
using Act.Framework.Companies;

namespace Act.UI.Companies
{
    public class UICompanyManager
    {
        private readonly ActApplication application;

        internal UICompanyManager(ActApplication application)
        {
            this.application = application;
        }

        public Company CurrentCompany { get { return application.ApplicationState.CurrentCompany; } set { application.ApplicationState.CurrentCompany = value; } }

        public void ShowCompanyDetailView() => application.LoadView("Act.UI.ICompanyDetailView");
        public void ShowCompanyListView() => application.LoadView("Act.UI.ICompanyListView");

        public void ShowCompany(Company company)
        {
            application.ApplicationState.CurrentCompany = company;
            application.LoadView("Act.UI.ICompanyDetailView");
        }
    }
}
