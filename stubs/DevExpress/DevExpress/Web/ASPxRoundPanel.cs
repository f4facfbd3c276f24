// Stand-in for DevExpress.Web.ASPxRoundPanel: a panel with a header line above the controls inside it.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxRoundPanel : Panel {
		public string HeaderText { get { return (string)ViewState["HeaderText"] ?? ""; } set { ViewState["HeaderText"] = value; } }
		protected override void RenderContents(HtmlTextWriter writer) {
			writer.Write("<div class=\"dxrpHeader\">" + HttpUtility.HtmlEncode(HeaderText) + "</div>");
			base.RenderContents(writer);
		}
	}
}
