// Stand-in for DevExpress.Web.ASPxPopupMenu: a context menu (a hidden nested list the page's script shows).
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	[ParseChildren(true), PersistChildren(false)]
	public class ASPxPopupMenu : ASPxWebControl {
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<MenuItem> Items { get; } = new List<MenuItem>();
		public string ClientInstanceName { get; set; }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			base.AddAttributesToRender(writer);
		}
		protected override void RenderContents(HtmlTextWriter writer) { RenderItems(writer, Items); }
		static void RenderItems(HtmlTextWriter writer, List<MenuItem> items) {
			if (items.Count == 0) return;
			writer.Write("<ul>");
			foreach (MenuItem item in items) {
				writer.Write("<li>" + HttpUtility.HtmlEncode(item.Text));
				RenderItems(writer, item.Items);
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}
}
