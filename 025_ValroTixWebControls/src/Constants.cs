using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    /// <summary>
    /// Keys and texts the pages and controls share: the group picker's session keys and grid field, the query files'
    /// extension, the parent record a link-to-parent control reads, the request key of the selected table and the
    /// session key of the table manager (the one the web plug-in keeps it under).
    /// </summary>
    internal static class Constants
    {
        public const string FIELD_ALL_GROUPS = "GroupPicker.AllGroups";
        public const string FIELD_POSTBACK_GROUPS = "GroupPicker.SelectedGroups";
        /// <summary>The column of a group's name.</summary>
        public const string FIELD_GROUP = "NAME";
        public const string FIELD_ID = "ID";
        public const string JSVAR_SELECT = "select";
        public const string LOG_DATABINDING = "Error while binding the list: ";
        public const string PARAM_DELIMITER_PRIMARY = ";";
        /// <summary>Saved queries are text files (the query editor saves them so).</summary>
        public const string QUERY_FILE_EXTENSION = ".txt";
        public const string SESSION_BRADEVIOSelectParentRecord = "BRADEVIOSelectParentRecord_";
        public const string SELECTED_TABLE_NAME = "TableName";
        public const string TABLE_MGR = WebConstants.VAR_TABLEMANAGER;
        public const string ValroTixCustomTableGridView_callbackPerformTask_Error_performing = "Error performing the task: ";
    }
}
