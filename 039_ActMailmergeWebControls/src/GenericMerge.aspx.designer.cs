namespace ActMailmerge.Web.Controls
{
    public partial class GenericMerge
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm HtmlForm;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblInfo;
        protected global::System.Web.UI.WebControls.Button btnTriggerDownload;
    }
}
