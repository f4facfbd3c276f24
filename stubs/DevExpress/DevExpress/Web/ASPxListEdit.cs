// Stand-in for DevExpress.Web.ASPxListEdit: the base of the list editors; items (from markup or code, kept in view
// state), the selected one (posted back as its index; its value is the editor's Value) and a caption; rendered as a
// drop-down list.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	[ParseChildren(true), PersistChildren(false)]
	public abstract class ASPxListEdit : ASPxEditBase, IPostBackDataHandler {
		string text;
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ListEditItemCollection Items { get; } = new ListEditItemCollection();
		public int SelectedIndex { get { return (int?)ViewState["SelectedIndex"] ?? -1; } set { ViewState["SelectedIndex"] = value; } }
		public ListEditItem SelectedItem { get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null; } }
		/// <summary>The selected item's text; setting it selects the item of that text, if any.</summary>
		public string Text {
			get { return SelectedItem?.Text ?? text ?? ""; }
			set { text = value; SelectedIndex = Items.FindIndex(i => i.Text == value); }
		}
		public override object Value {
			get { return SelectedItem?.Value; }
			set { SelectedIndex = Items.FindIndex(i => Equals(i.Value, value)); }
		}
		public string Caption { get; set; }
		public bool AutoPostBack { get; set; }
		public event EventHandler SelectedIndexChanged;

		protected override object SaveViewState() {
			return new object[] { base.SaveViewState(), Items.Select(i => i.Text).ToArray(), Items.Select(i => i.Value?.ToString()).ToArray() };
		}
		protected override void LoadViewState(object savedState) {
			var state = (object[])savedState;
			base.LoadViewState(state[0]);
			Items.Clear();
			var texts = (string[])state[1]; var values = (string[])state[2];
			for (int i = 0; i < texts.Length; i++) Items.Add(texts[i], values[i]);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			int index;
			if (!int.TryParse(postCollection[postDataKey], out index) || index == SelectedIndex) return false;
			SelectedIndex = index;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { OnSelectedIndexChanged(); }
		protected void OnSelectedIndexChanged() { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }

		protected string PostBackScript { get { return AutoPostBack ? " onchange=\"" + Page.ClientScript.GetPostBackEventReference(this, "") + "\"" : ""; } }
		protected override void Render(HtmlTextWriter writer) {
			if (!string.IsNullOrEmpty(Caption)) writer.Write("<label for=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
			writer.Write("<select id=\"" + ClientID + "\" name=\"" + UniqueID + "\"" + PostBackScript + ">");
			for (int i = 0; i < Items.Count; i++)
				writer.Write("<option value=\"" + i + "\"" + (i == SelectedIndex ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(Items[i].Text) + "</option>");
			writer.Write("</select>");
		}
	}
}
