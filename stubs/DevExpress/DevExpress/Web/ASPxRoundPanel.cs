// Stand-in for DevExpress.Web.ASPxRoundPanel: a panel with a header line above the controls inside it (rendered hidden,
// for the page's script to show, when not ClientVisible).
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxRoundPanel : Panel {
		public string HeaderText { get { return (string)ViewState["HeaderText"] ?? ""; } set { ViewState["HeaderText"] = value; } }
		public bool ClientVisible { get { return (bool?)ViewState["ClientVisible"] ?? true; } set { ViewState["ClientVisible"] = value; } }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			if (!ClientVisible) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(writer);
		}
		protected override void RenderContents(HtmlTextWriter writer) {
			writer.Write("<div class=\"dxrpHeader\">" + HttpUtility.HtmlEncode(HeaderText) + "</div>");
			base.RenderContents(writer);
		}
	}
}
