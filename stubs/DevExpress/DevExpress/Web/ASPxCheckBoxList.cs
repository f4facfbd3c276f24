// Stand-in for DevExpress.Web.ASPxCheckBoxList: a list editor shown as check boxes; the checked items post back.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxCheckBoxList : ASPxListEdit, IPostBackDataHandler {
		public List<int> SelectedIndices { get { return Enumerable.Range(0, Items.Count).Where(i => Items[i].Selected).ToList(); } }
		public List<ListEditItem> SelectedItems { get { return Items.Where(i => i.Selected).ToList(); } }
		protected override object SaveViewState() {
			return new object[] { base.SaveViewState(), SelectedIndices.ToArray() };
		}
		protected override void LoadViewState(object savedState) {
			var state = (object[])savedState;
			base.LoadViewState(state[0]);
			foreach (int i in (int[])state[1]) if (i < Items.Count) Items[i].Selected = true;
		}
		protected override void OnPreRender(System.EventArgs e) {
			Page.RegisterRequiresPostBack(this);
			base.OnPreRender(e);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			string[] posted = postCollection.GetValues(postDataKey) ?? new string[0];
			bool changed = false;
			for (int i = 0; i < Items.Count; i++) {
				bool selected = posted.Contains(i.ToString());
				changed |= selected != Items[i].Selected;
				Items[i].Selected = selected;
			}
			return changed;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { }
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<span id=\"" + ClientID + "\">");
			for (int i = 0; i < Items.Count; i++)
				writer.Write("<label><input type=\"checkbox\" name=\"" + UniqueID + "\" value=\"" + i + "\"" + (Items[i].Selected ? " checked=\"checked\"" : "") + "/>" + HttpUtility.HtmlEncode(Items[i].Text) + "</label><br/>");
			writer.Write("</span>");
		}
	}
}
