namespace ValroTix.Web.Controls
{
    public partial class AddQueryForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblFieldName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblOperator;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblValue;

        protected global::DevExpress.Web.ASPxComboBox cbFieldName;

        protected global::DevExpress.Web.ASPxComboBox cbOperator;

        protected global::DevExpress.Web.ASPxComboBox cbValue;

        protected global::DevExpress.Web.ASPxButton btnOK;

        protected global::DevExpress.Web.ASPxButton btnClose;

        protected global::System.Web.UI.WebControls.Button FieldNameChange;

        protected global::System.Web.UI.WebControls.Button OperatorChange;
    }
}
