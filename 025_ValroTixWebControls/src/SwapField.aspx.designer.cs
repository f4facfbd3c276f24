namespace ValroTix.Web.Controls
{
    public partial class SwapField
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hdnTableName;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel;

        protected global::DevExpress.Web.ASPxRoundPanel gbHeader;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblFieldName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblValue;

        protected global::DevExpress.Web.ASPxComboBox cbFieldName;

        protected global::DevExpress.Web.ASPxComboBox cbValue;

        protected global::DevExpress.Web.ASPxButton btnApply;

        protected global::DevExpress.Web.ASPxButton btnNo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblPleaseWait;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblComplete;

        protected global::DevExpress.Web.ASPxButton btnClose;
    }
}
