namespace LeadCaptureWeb
{
    public partial class LeadCaptureTabPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCreateWebForm;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGetLeads;

        protected global::System.Web.UI.HtmlControls.HtmlSelect selectBox;

        protected global::System.Web.UI.HtmlControls.HtmlInputText previewFirstName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText previewLastName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText previewEmail;

        protected global::System.Web.UI.HtmlControls.HtmlInputText previewPhone;

        protected global::System.Web.UI.HtmlControls.HtmlInputText previewCompany;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnViewHTML;

        protected global::System.Web.UI.WebControls.Button btnRefresh;
    }
}
