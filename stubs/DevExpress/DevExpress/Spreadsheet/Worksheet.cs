// Stand-in for DevExpress.Spreadsheet.Worksheet: a sheet of a workbook: its cells' texts, row by row.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Spreadsheet {
	public class Worksheet {
		readonly List<List<string>> rows;
		public Worksheet(string name, List<List<string>> rows) { Name = name; this.rows = rows; Cells = new CellCollection(rows); }
		public string Name { get; private set; }
		public CellCollection Cells { get; private set; }
		/// <summary>The block from the first cell to the last filled row and column.</summary>
		public Range GetUsedRange() {
			int rowCount = 0, columnCount = 0;
			for (int r = 0; r < rows.Count; r++) {
				int last = rows[r].FindLastIndex(t => !string.IsNullOrEmpty(t));
				if (last < 0) continue;
				rowCount = r + 1;
				columnCount = System.Math.Max(columnCount, last + 1);
			}
			return new Range(Cells, 0, 0, rowCount, columnCount);
		}
	}
}
