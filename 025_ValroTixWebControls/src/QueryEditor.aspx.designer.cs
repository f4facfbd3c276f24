namespace ValroTix.Web.Controls
{
    public partial class QueryEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hdnTableName;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxCallback OpenFileCallback;
        protected global::DevExpress.Web.ASPxButton btnNew;
        protected global::DevExpress.Web.ASPxButton btnOpen;
        protected global::DevExpress.Web.ASPxButton ASPxButton1;
        protected global::DevExpress.Web.ASPxPageControl tabControl;
        protected global::DevExpress.Web.ASPxGridView gridCriteria;
        protected global::DevExpress.Web.ASPxButton btnAdd;
        protected global::DevExpress.Web.ASPxButton btnEdit;
        protected global::DevExpress.Web.ASPxButton btnMoveUp;
        protected global::DevExpress.Web.ASPxButton btnMoveDown;
        protected global::DevExpress.Web.ASPxButton btnRemove;
        protected global::DevExpress.Web.ASPxButton btnRemoveAll;
        protected global::DevExpress.Web.ASPxButton btnPreview;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected global::DevExpress.Web.ASPxButton btnSave;
        protected global::DevExpress.Web.ASPxButton btnClose;
    }
}
