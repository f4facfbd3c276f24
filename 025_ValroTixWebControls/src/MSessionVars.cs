namespace ValroTix.Web.Controls
{
    /// <summary>The schema import's keys: the schema file picked (session) and the demo-data request (the web plug-in's menu opens the page with it).</summary>
    internal static class MSessionVars
    {
        public const string ImportSchemaRelativeFilePath = "ImportSchemaRelativeFilePath";
        public const string IsImportingMortgages = "DemoData";
    }
}
