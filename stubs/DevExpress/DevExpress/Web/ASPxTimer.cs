// Stand-in for DevExpress.Web.ASPxTimer: the client-side timer of a page; it renders nothing.
namespace DevExpress.Web {
	public class ASPxTimer : ASPxWebControl {
		protected override void Render(System.Web.UI.HtmlTextWriter writer) { }
	}
}
