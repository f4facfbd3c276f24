// Stand-in for DevExpress.Web.ListEditItem: a list entry's text and value, and whether it is selected (check lists).
namespace DevExpress.Web {
	public class ListEditItem {
		public ListEditItem() { }
		public ListEditItem(string text) : this(text, text) { }
		public ListEditItem(string text, object value) { Text = text; Value = value; }
		public string Text { get; set; }
		public object Value { get; set; }
		public bool Selected { get; set; }
	}
}
