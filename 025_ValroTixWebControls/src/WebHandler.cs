using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    /// <summary>The cascading drop-down pages' keys: the values being edited and the table manager and theme (where the web plug-in keeps them) in the session, and the request keys of the table, mode and field.</summary>
    internal static class WebHandler
    {
        public const string SESSION_CASCADING_VALUES_LIST = WebConstants.VAR_CASCADINGDDFIELDSETTINGS;
        public const string PAGETHEME = WebConstants.VAR_THEME;
        public const string SESSION_TABLES = WebConstants.VAR_TABLEMANAGER;
        public const string FIELDLIST_TABLE = "TableName";
        public const string FIELDLIST_MODE = "Mode";
        public const string FIELDLIST_FIELD = "Field";
    }
}
