using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    /// <summary>Session keys the grid reads: the table manager and lookup engine (where the web plug-in keeps them) and the last merged Word document.</summary>
    internal static class SessionKeys
    {
        public const string TableManager = WebConstants.VAR_TABLEMANAGER;
        public const string LookupEngine = WebConstants.VAR_LOOKUPENGINE;
        public const string Merge2WordPath = "Merge2WordPath";
    }
}
