// Stand-in for the CRM SDK's feature list: the rights a role can hold, as named features.
namespace Act.Framework.Features
{
    public class FeatureManager
    {
        public static readonly Feature Database_Maintenance = new Feature("Database_Maintenance");
        public static readonly Feature Database_ManageInfrastructure = new Feature("Database_ManageInfrastructure");
    }
}
