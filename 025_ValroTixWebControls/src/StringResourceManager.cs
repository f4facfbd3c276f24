using ValroTix.Web.Shared;

namespace ValroTix.Web.Controls
{
    /// <summary>The manage-tables page's keys and texts: the theme and table manager (where the web plug-in keeps them) in the session, and its error texts.</summary>
    internal static class StringResourceManager
    {
        public const string G_ACTCustomTable_ThemeName_SessionVariable = WebConstants.VAR_THEME;
        public const string G_ACTCustomTables_SessionVariable = WebConstants.VAR_TABLEMANAGER;
        public static string G_NotAdmin { get { return ValroTix.Lang.Strings.ManageField_InitializeVariables_Unable_to_load_page_because_current_user_is_not_an_Administrator_or_Manager_; } }
        public const string G_ManageTables_DeleteFieldCallback_Callback_Error11 = "Error while deleting the field:";
    }
}
