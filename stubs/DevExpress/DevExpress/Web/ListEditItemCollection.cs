// Stand-in for DevExpress.Web.ListEditItemCollection: the entries of a list editor.
using System.Collections.Generic;
namespace DevExpress.Web {
	public class ListEditItemCollection : List<ListEditItem> {
		public ListEditItem Add(string text) { return Add(text, text); }
		public ListEditItem Add(string text, object value) {
			ListEditItem item = new ListEditItem(text, value);
			Add(item);
			return item;
		}
		/// <summary>Adds an entry for each value (its text is the value's text).</summary>
		public void AddRange(System.Collections.IEnumerable values) {
			foreach (object value in values) Add(value == null ? "" : value.ToString(), value);
		}
	}
}
