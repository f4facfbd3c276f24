// Stand-in for DevExpress.Spreadsheet.Cell: a cell of a worksheet, by row and column (from 0).
namespace DevExpress.Spreadsheet {
	public class Cell {
		public Cell(int rowIndex, int columnIndex, CellValue value) { RowIndex = rowIndex; ColumnIndex = columnIndex; Value = value ?? CellValue.Empty; }
		public int RowIndex { get; private set; }
		public int ColumnIndex { get; private set; }
		public CellValue Value { get; private set; }
	}
}
