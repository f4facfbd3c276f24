// Stand-in for the CRM SDK's feature list: the rights a role can hold, as named features, and those the licence includes.
namespace Act.Framework.Features
{
    public class FeatureManager
    {
        public static readonly Feature Database_Maintenance = new Feature("Database_Maintenance");
        public static readonly Feature Database_ManageInfrastructure = new Feature("Database_ManageInfrastructure");
        public static readonly Feature Emarketing_WebToLead = new Feature("Emarketing_WebToLead");
        public static readonly Feature DataExchange_ExportData = new Feature("DataExchange_ExportData");
        public static readonly Feature DataExchange_ExportToExcel_ListViewsOnly = new Feature("DataExchange_ExportToExcel_ListViewsOnly");
        public static readonly Feature Database_ManageRemoteDatabases = new Feature("Database_ManageRemoteDatabases");

        private readonly System.Collections.Generic.HashSet<string> allowed = new System.Collections.Generic.HashSet<string>();

        /// <summary>Whether the product's licence includes a feature: the stand-in's licence includes none until a test allows one.</summary>
        public bool IsAllowed(Feature feature) => allowed.Contains(feature.Name);
        public bool IsFeatureAvailable(Feature feature) => IsAllowed(feature);

        /// <summary>For tests only: includes a feature in the licence.</summary>
        public void Allow(Feature feature) => allowed.Add(feature.Name);
    }
}
