// Stand-in for the rich-edit model's TableRow: a row of cells.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class TableRow {
		public TableRow(Table table) { Table = table; Cells = new List<TableCell>(); Properties = new TableRowProperties(); }
		public Table Table { get; private set; }
		public List<TableCell> Cells { get; private set; }
		public TableRowProperties Properties { get; private set; }
	}
}
