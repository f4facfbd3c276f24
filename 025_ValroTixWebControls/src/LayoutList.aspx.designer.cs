namespace ValroTix.Web.Controls
{
    public partial class LayoutList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hdnTableName;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxCallback DeleteTableCallback;

        protected global::DevExpress.Web.ASPxCallback SetAsDefaultCallback;

        protected global::System.Web.UI.WebControls.HiddenField hdnSelectedField;

        protected global::System.Web.UI.WebControls.HiddenField hdnDeleteMessage;

        protected global::DevExpress.Web.ASPxRoundPanel pnlLoading;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnLoading;

        protected global::DevExpress.Web.ASPxRoundPanel pnlForm;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblError;

        protected global::DevExpress.Web.ASPxRoundPanel pnlLinks;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor spnDownload;

        protected global::DevExpress.Web.ASPxHyperLink lnkSetAsDefault;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkDelete;

        protected global::DevExpress.Web.ASPxRoundPanel pnlTableDetails;

        protected global::DevExpress.Web.ASPxGridView gridTables;
    }
}
