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

        public void ShowCompany(Company company)
        {
            application.ApplicationState.CurrentCompany = company;
            application.LoadView("Act.UI.ICompanyDetailView");
        }
    }
}
