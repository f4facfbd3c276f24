// Stand-in for Infragistics.Web.UI.ListControls.WebDropDown: a drop-down list (a select, several rows when more than one
// item may be picked; read-only display modes render it disabled). The posted selection marks the items, sets
// SelectedValue (the values joined by MultiSelectValueDelimiter) and CurrentValue (the texts), and raises SelectionChanged,
// with a postback when AutoPostBackFlags.SelectionChanged is On.
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Infragistics.Web.UI.ListControls {
	public class WebDropDown : WebControl, IPostBackDataHandler {
		object oldSelection, newSelection;
		public DropDownItemCollection Items { get; } = new DropDownItemCollection();
		public string CurrentValue { get { return (string)ViewState["CurrentValue"]; } set { ViewState["CurrentValue"] = value; } }
		public string SelectedValue { get { return (string)ViewState["SelectedValue"]; } set { ViewState["SelectedValue"] = value; } }
		public string CustomFilterValue { get; set; }
		public string TextField { get; set; }
		public string ValueField { get; set; }
		public Unit DropDownContainerWidth { get; set; }
		public DropDownAnimationTypes DropDownAnimationType { get; set; }
		public AutoFiltering EnableAutoFiltering { get; set; }
		public AutoFilterQueryTypes AutoFilterQueryType { get; set; }
		public bool EnableClosingDropDownOnSelect { get; set; } = true;
		public bool EnableMultipleSelection { get; set; }
		public DropDownMultipleSelectionType MultipleSelectionType { get; set; }
		public string MultiSelectValueDelimiter { get; set; } = ",";
		public DropDownDisplayMode DisplayMode { get; set; }
		public bool EnableCustomValues { get; set; }
		public bool EnableCustomValueSelection { get; set; }
		public bool KeepFocusOnSelection { get; set; }
		public DropDownClientEvents ClientEvents { get; } = new DropDownClientEvents();
		public DropDownAutoPostBackFlags AutoPostBackFlags { get; } = new DropDownAutoPostBackFlags();
		public event DropDownSelectionChangedEventHandler SelectionChanged;

		protected override object SaveViewState() {
			return new object[] { base.SaveViewState(), Items.Select(i => i.Text).ToArray(), Items.Select(i => i.Value).ToArray(), Items.Select(i => i.Selected).ToArray() };
		}
		protected override void LoadViewState(object savedState) {
			var state = (object[])savedState;
			base.LoadViewState(state[0]);
			Items.Clear();
			var texts = (string[])state[1]; var values = (string[])state[2]; var selected = (bool[])state[3];
			for (int i = 0; i < texts.Length; i++) Items.Add(new DropDownItem(texts[i], values[i]) { Selected = selected[i] });
		}
		protected override void OnPreRender(System.EventArgs e) {
			Page.RegisterRequiresPostBack(this);
			base.OnPreRender(e);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			string[] posted = postCollection.GetValues(postDataKey) ?? new string[0];
			int[] indexes = posted.Select(p => { int i; return int.TryParse(p, out i) ? i : -1; }).Where(i => i >= 0 && i < Items.Count).ToArray();
			int[] before = Enumerable.Range(0, Items.Count).Where(i => Items[i].Selected).ToArray();
			if (before.SequenceEqual(indexes)) return false;
			oldSelection = Selection(before);
			for (int i = 0; i < Items.Count; i++) Items[i].Selected = indexes.Contains(i);
			newSelection = Selection(indexes);
			SelectedValue = string.Join(MultiSelectValueDelimiter, indexes.Select(i => Items[i].Value));
			CurrentValue = string.Join(MultiSelectValueDelimiter, indexes.Select(i => Items[i].Text));
			return true;
		}
		object Selection(int[] indexes) {
			if (EnableMultipleSelection) return indexes.Select(i => Items[i]).ToArray();
			return indexes.Length > 0 ? (object)indexes[0] : null;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { SelectionChanged?.Invoke(this, new DropDownSelectionChangedEventArgs(oldSelection, newSelection)); }
		protected override void Render(HtmlTextWriter writer) {
			bool readOnly = DisplayMode == DropDownDisplayMode.ReadOnly || DisplayMode == DropDownDisplayMode.ReadOnlyList;
			string onchange = (AutoPostBackFlags.SelectionChanged == AutoPostBackFlag.Off ? "" : Page.ClientScript.GetPostBackEventReference(this, "") + ";") + (string.IsNullOrEmpty(ClientEvents.SelectionChanged) ? "" : ClientEvents.SelectionChanged + "(this);");
			writer.Write("<select id=\"" + ClientID + "\" name=\"" + UniqueID + "\"" + (EnableMultipleSelection ? " multiple=\"multiple\"" : "") + (readOnly ? " disabled=\"disabled\"" : "") +
				(DropDownContainerWidth.IsEmpty ? "" : " style=\"width:" + DropDownContainerWidth + "\"") + (onchange.Length > 0 ? " onchange=\"" + HttpUtility.HtmlAttributeEncode(onchange) + "\"" : "") + ">");
			for (int i = 0; i < Items.Count; i++)
				writer.Write("<option value=\"" + i + "\"" + (Items[i].Selected || (!EnableMultipleSelection && Items[i].Text == CurrentValue) ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(Items[i].Text) + "</option>");
			writer.Write("</select>");
		}
	}
}
