// Stand-in for the CRM web program's companies of a session: the company the user has open.
namespace Act.Web.Framework
{
    public class SessionCompanies
    {
        /// <summary>The id of the company the user has open (as the company detail view sets it); null until one is opened.</summary>
        public string CurrentCompanyID { get; set; }

        /// <summary>The companies of the current lookup (null until one is set) and its name.</summary>
        public Act.Framework.Companies.CompanyList CurrentCompanyList { get; private set; }
        public string CurrentLookupName { get; private set; }

        public void SetCurrentCompanyList(Act.Framework.Companies.CompanyList companies, string lookupName)
        {
            CurrentCompanyList = companies;
            CurrentLookupName = lookupName;
        }
    }
}
