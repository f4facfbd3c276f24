// Stand-in for the CRM web program's companies of a session: the company the user has open.
namespace Act.Web.Framework
{
    public class SessionCompanies
    {
        /// <summary>The id of the company the user has open (as the company detail view sets it); null until one is opened.</summary>
        public string CurrentCompanyID { get; set; }
    }
}
