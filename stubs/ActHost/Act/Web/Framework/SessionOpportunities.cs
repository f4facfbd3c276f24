// Stand-in for the CRM web program's opportunities of a session: the opportunities of the current lookup.
namespace Act.Web.Framework
{
    public class SessionOpportunities
    {
        /// <summary>The opportunities of the current lookup (null until one is set) and its name.</summary>
        public Act.Framework.Opportunities.OpportunityList CurrentOpportunityList { get; private set; }
        public string CurrentLookupName { get; private set; }

        public void SetCurrentOpportunityList(Act.Framework.Opportunities.OpportunityList opportunities, string lookupName)
        {
            CurrentOpportunityList = opportunities;
            CurrentLookupName = lookupName;
        }
    }
}
