// Stand-in for DevExpress.Web.ASPxPageControl: tab pages (its TabPage children), all rendered, the active one marked.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
namespace DevExpress.Web {
	[ParseChildren(false)]
	public class ASPxPageControl : ASPxWebControl {
		public IList<TabPage> TabPages { get { return Controls.OfType<TabPage>().ToList(); } }
		public int ActiveTabIndex { get { return (int?)ViewState["ActiveTabIndex"] ?? 0; } set { ViewState["ActiveTabIndex"] = value; } }
		protected override void OnPreRender(System.EventArgs e) {
			IList<TabPage> pages = TabPages;
			for (int i = 0; i < pages.Count; i++) pages[i].CssClass = i == ActiveTabIndex ? "dxtcActiveTab" : "dxtcTab";
			base.OnPreRender(e);
		}
	}
}
