namespace ValroTix.Web.Controls
{
    /// <summary>Request (query string) keys the grid reads: the table, as the web plug-in's links name it.</summary>
    internal static class ReqKeys
    {
        public const string TableName = "TableName";
    }
}
