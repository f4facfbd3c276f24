// Stand-in for DevExpress.Web.TabPage: one page of an ASPxPageControl, holding the controls inside it.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class TabPage : Panel {
		public string Text { get; set; }
		public string Name { get; set; }
		/// <summary>False renders the page hidden, for the page's script to show.</summary>
		public bool ClientVisible { get { return (bool?)ViewState["ClientVisible"] ?? true; } set { ViewState["ClientVisible"] = value; } }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			if (!ClientVisible) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(writer);
		}
		protected override void RenderContents(HtmlTextWriter writer) {
			writer.Write("<h3>" + HttpUtility.HtmlEncode(Text) + "</h3>");
			base.RenderContents(writer);
		}
	}
}
