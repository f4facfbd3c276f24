namespace ValroTix.Web.Controls
{
    public partial class SaveQueryForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

        protected global::DevExpress.Web.ASPxLabel lblFileName;

        protected global::DevExpress.Web.ASPxFileManager FileManager;

        protected global::System.Web.UI.WebControls.Label lblSaveFileName;

        protected global::DevExpress.Web.ASPxTextBox tbFileName;

        protected global::DevExpress.Web.ASPxButton btnCancel;

        protected global::DevExpress.Web.ASPxButton btnOK;
    }
}
