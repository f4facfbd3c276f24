namespace LeadCaptureWeb
{
    public partial class CreateWebForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle frmTitle;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl infoLabel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl groupNameLabel;

        protected global::System.Web.UI.WebControls.Literal fsDetails;

        protected global::System.Web.UI.WebControls.Literal txtBasic;

        protected global::System.Web.UI.WebControls.Literal txtExtended;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTitle;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblText;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtText;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblButton;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtButtonName;

        protected global::System.Web.UI.WebControls.Literal fsPreview;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTitlePreview;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblTextPreview;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFirstname;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtLastName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtPhone;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCompany;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPreview;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
    }
}
