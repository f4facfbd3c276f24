// Stand-in for DevExpress.XtraRichEdit.API.Native.TableRow: a row of a table, its number and its cells.
namespace DevExpress.XtraRichEdit.API.Native {
	public class TableRow {
		internal TableRow(Model.TableRow row) { Index = row.Table.Rows.IndexOf(row); Cells = new TableCellCollection(row); }
		public int Index { get; private set; }
		public TableCellCollection Cells { get; private set; }
	}
}
