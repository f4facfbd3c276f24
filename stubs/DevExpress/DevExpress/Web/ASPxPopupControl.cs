// Stand-in for DevExpress.Web.ASPxPopupControl: a pop-up window (a hidden panel the page's script shows) holding the
// controls inside it.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxPopupControl : Panel {
		public string HeaderText { get; set; }
		public string ClientInstanceName { get; set; }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(writer);
		}
		protected override void RenderContents(HtmlTextWriter writer) {
			if (!string.IsNullOrEmpty(HeaderText)) writer.Write("<div class=\"dxpcHeader\">" + HttpUtility.HtmlEncode(HeaderText) + "</div>");
			base.RenderContents(writer);
		}
	}
}
