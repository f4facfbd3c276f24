// Stand-in for DevExpress.XtraRichEdit.API.Native.TableRowCollection: the rows of a table; Append adds a row with as many cells as the last one.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.API.Native {
	public class TableRowCollection : IEnumerable<TableRow> {
		readonly Model.Table table;
		internal TableRowCollection(Model.Table table) { this.table = table; }
		public int Count { get { return table.Rows.Count; } }
		public TableRow this[int index] { get { return new TableRow(table.Rows[index]); } }
		public TableRow Append() {
			Model.TableRow row = new Model.TableRow(table);
			int cells = table.Rows.Count > 0 ? table.Rows[table.Rows.Count - 1].Cells.Count : 1;
			for (int i = 0; i < cells; i++) row.Cells.Add(new Model.TableCell(row));
			table.Rows.Add(row);
			return new TableRow(row);
		}
		public void RemoveAt(int index) { table.Rows.RemoveAt(index); }
		public IEnumerator<TableRow> GetEnumerator() { foreach (Model.TableRow row in table.Rows) yield return new TableRow(row); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
