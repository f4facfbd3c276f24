namespace ValroTix.Web.Controls
{
    public partial class RemoveDemoData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hdnTableName;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::DevExpress.Web.ASPxPageControl pgUpload;

        protected global::DevExpress.Web.ASPxRoundPanel ASPxRoundPanel2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblConfirm;

        protected global::DevExpress.Web.ASPxButton btnRemove;

        protected global::DevExpress.Web.ASPxButton btnClose;
    }
}
