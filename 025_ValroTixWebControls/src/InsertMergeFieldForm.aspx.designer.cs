namespace ValroTix.Web.Controls
{
    public partial class InsertMergeFieldForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DevExpress.Web.ASPxCallback ASPxCallback1;
        protected global::DevExpress.Web.ASPxLabel lblRecordType;
        protected global::DevExpress.Web.ASPxComboBox cbRecordType;
        protected global::DevExpress.Web.ASPxLabel lblFieldName;
        protected global::DevExpress.Web.ASPxListBox lbFields;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnInsert;
    }
}
