// Stand-in for DevExpress.Web.ListEditItem: a list entry's text and value.
namespace DevExpress.Web {
	public class ListEditItem {
		public ListEditItem() { }
		public ListEditItem(string text, object value) { Text = text; Value = value; }
		public string Text { get; set; }
		public object Value { get; set; }
	}
}
