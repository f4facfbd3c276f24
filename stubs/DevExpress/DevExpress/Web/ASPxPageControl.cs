// Stand-in for DevExpress.Web.ASPxPageControl: tab pages (its TabPage children), all rendered, the active one marked.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
namespace DevExpress.Web {
	[ParseChildren(false)]
	public class ASPxPageControl : ASPxWebControl {
		public TabPageCollection TabPages { get { return new TabPageCollection(this); } }
		/// <summary>Whether the pages' controls are made again on each request (they are, here, by the page).</summary>
		public bool EnableHierarchyRecreation { get; set; }
		public int ActiveTabIndex { get { return (int?)ViewState["ActiveTabIndex"] ?? 0; } set { ViewState["ActiveTabIndex"] = value; } }
		protected override void OnPreRender(System.EventArgs e) {
			TabPageCollection pages = TabPages;
			for (int i = 0; i < pages.Count; i++) pages[i].CssClass = i == ActiveTabIndex ? "dxtcActiveTab" : "dxtcTab";
			base.OnPreRender(e);
		}
	}
}
