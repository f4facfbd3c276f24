namespace LeadCaptureWeb
{
    public partial class GetLeads
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbltext;
    }
}
