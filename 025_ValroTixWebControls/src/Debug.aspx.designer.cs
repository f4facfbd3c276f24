namespace ValroTix.Web.Controls {
    public partial class Debug: Act.Web.Framework.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl mainDiv;
    }
}
