// Stand-in for the CRM SDK's well-known opportunity fields, each naming a column of the opportunity table.
namespace Act.Framework.Opportunities
{
    public enum StandardOpportunityField
    {
        Status,
        Probability,
        ProductTotal,
        ProcessName,
        Manager
    }
}
