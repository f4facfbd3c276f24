// Stand-in for the rich-edit model's TableCell: a cell: its place in the table, its properties and borders.
namespace DevExpress.XtraRichEdit.Model {
	public class TableCell {
		public TableCell(TableRow row) { Row = row; Properties = new TableCellProperties(); }
		public TableRow Row { get; private set; }
		public Table Table { get { return Row.Table; } }
		public TableCellProperties Properties { get; private set; }
		public int IndexInRow { get { return Row.Cells.IndexOf(this); } }
		public int RowIndex { get { return Table.Rows.IndexOf(Row); } }
		public BorderBase GetActualLeftCellBorder() { return Properties.Borders.LeftBorder; }
		public BorderBase GetActualRightCellBorder() { return Properties.Borders.RightBorder; }
		public BorderBase GetActualTopCellBorder() { return Properties.Borders.TopBorder; }
		public BorderBase GetActualBottomCellBorder() { return Properties.Borders.BottomBorder; }
	}
}
