// Stand-in for Infragistics.Web.UI.ListControls.DropDownItem: an entry of a drop-down list: its text, value and whether
// it is selected.
namespace Infragistics.Web.UI.ListControls {
	public class DropDownItem {
		public DropDownItem() { }
		public DropDownItem(string text) : this(text, text) { }
		public DropDownItem(string text, string value) { Text = text; Value = value; }
		public string Text { get; set; }
		public string Value { get; set; }
		public bool Selected { get; set; }
	}
}
