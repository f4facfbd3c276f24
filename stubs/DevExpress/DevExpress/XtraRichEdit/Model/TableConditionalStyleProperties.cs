// Stand-in for the rich-edit model's TableConditionalStyleProperties: a table style's cell properties for parts of a table (first row, last column, ...), by part name.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class TableConditionalStyleProperties {
		readonly Dictionary<string, TableCellProperties> items = new Dictionary<string, TableCellProperties>();
		public IDictionary<string, TableCellProperties> Items { get { return items; } }
		public void CopyFrom(TableConditionalStyleProperties source) {
			items.Clear();
			foreach (KeyValuePair<string, TableCellProperties> entry in source.items) {
				TableCellProperties copy = new TableCellProperties();
				copy.CopyFrom(entry.Value);
				items[entry.Key] = copy;
			}
		}
	}
}
