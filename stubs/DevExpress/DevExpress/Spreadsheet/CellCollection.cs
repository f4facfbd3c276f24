// Stand-in for DevExpress.Spreadsheet.CellCollection: the cells of a worksheet, by row and column (an unfilled cell is empty).
using System.Collections.Generic;
namespace DevExpress.Spreadsheet {
	public class CellCollection {
		readonly List<List<string>> rows;
		public CellCollection(List<List<string>> rows) { this.rows = rows; }
		public Cell this[int rowIndex, int columnIndex] {
			get {
				string text = rowIndex >= 0 && rowIndex < rows.Count && columnIndex >= 0 && columnIndex < rows[rowIndex].Count ? rows[rowIndex][columnIndex] : "";
				return new Cell(rowIndex, columnIndex, new CellValue(text));
			}
		}
	}
}
