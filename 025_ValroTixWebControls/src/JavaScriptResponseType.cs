namespace ValroTix.Web.Controls
{
    /// <summary>The grid property that tells the page's script what a callback did, and its values.</summary>
    internal static class JavaScriptResponseType
    {
        public const string Action = "cpAction";
        public const string MergeDocument = "MergeDocument";
    }
}
