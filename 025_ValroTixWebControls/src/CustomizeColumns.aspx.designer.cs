namespace ValroTix.Web.Controls
{
    public partial class CustomizeColumns
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden pageRefresh;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DevExpress.Web.ASPxCallback ASPxCallback1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnRecType;
        protected global::DevExpress.Web.ASPxComboBox cbRecordType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblActFields;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnAvField;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnRemove;
        protected global::System.Web.UI.WebControls.Button btnAddAll;
        protected global::System.Web.UI.WebControls.Button btnRemoveAll;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblSelectedFields;
        protected global::DevExpress.Web.ASPxGridView ASPxGridView2;
        protected global::DevExpress.Web.ASPxButton btnMoveUp;
        protected global::DevExpress.Web.ASPxButton btnMoveDown;
        protected global::System.Web.UI.WebControls.Button btnAddContactCompany;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnOK;
    }
}
