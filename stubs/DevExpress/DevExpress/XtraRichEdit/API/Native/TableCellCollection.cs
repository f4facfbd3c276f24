// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCellCollection: the cells of a table row.
using System.Collections;
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.API.Native {
	public class TableCellCollection : IEnumerable<TableCell> {
		readonly Model.TableRow row;
		internal TableCellCollection(Model.TableRow row) { this.row = row; }
		public int Count { get { return row.Cells.Count; } }
		public TableCell this[int index] { get { return new TableCell(row.Cells[index]); } }
		public IEnumerator<TableCell> GetEnumerator() { foreach (Model.TableCell cell in row.Cells) yield return new TableCell(cell); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
