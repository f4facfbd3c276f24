// Stand-in for DevExpress.Spreadsheet.Range: a block of cells of a worksheet from its top left cell, by row and column
// within the block.
namespace DevExpress.Spreadsheet {
	public class Range {
		readonly CellCollection cells;
		readonly int top, left;
		public Range(CellCollection cells, int top, int left, int rowCount, int columnCount) { this.cells = cells; this.top = top; this.left = left; RowCount = rowCount; ColumnCount = columnCount; }
		public int RowCount { get; private set; }
		public int ColumnCount { get; private set; }
		public Cell this[int rowOffset, int columnOffset] { get { return cells[top + rowOffset, left + columnOffset]; } }
	}
}
