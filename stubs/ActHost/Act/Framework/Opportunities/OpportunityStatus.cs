// Stand-in for the CRM SDK's status of an opportunity.
namespace Act.Framework.Opportunities
{
    public enum OpportunityStatus
    {
        InProgress, Won, Lost, Inactive
    }
}
