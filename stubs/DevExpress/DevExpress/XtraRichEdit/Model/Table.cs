// Stand-in for the rich-edit model's Table: a table of rows and cells, with its style, nesting level and number.
using System.Collections.Generic;
namespace DevExpress.XtraRichEdit.Model {
	public class Table {
		public Table(PieceTable pieceTable, int rowCount, int cellCount) {
			PieceTable = pieceTable;
			Rows = new List<TableRow>();
			Properties = new TableProperties();
			StyleIndex = -1;
			for (int r = 0; r < rowCount; r++) {
				TableRow row = new TableRow(this);
				for (int c = 0; c < cellCount; c++) row.Cells.Add(new TableCell(row));
				Rows.Add(row);
			}
		}
		public PieceTable PieceTable { get; private set; }
		public List<TableRow> Rows { get; private set; }
		public TableProperties Properties { get; private set; }
		public int StyleIndex { get; set; }
		public int NestedLevel { get; set; }
		public int Index { get { return PieceTable.Tables.IndexOf(this); } }
		public DocumentLogPosition StartLogPosition { get; set; }
		public void ForEachCell(TableCellProcessorDelegate processor) {
			foreach (TableRow row in Rows)
				foreach (TableCell cell in row.Cells) processor(cell);
		}
		// The cell properties that the table's style sets for the masked part, or null when the style sets none.
		public TableCellProperties GetTableCellProperties(TableCellPropertiesOptions.Mask mask, TableCell cell) {
			StyleCollectionBase<TableStyle> styles = PieceTable.DocumentModel.TableStyles;
			if (StyleIndex < 0 || StyleIndex >= styles.Count) return null;
			TableCellProperties properties = styles[StyleIndex].TableCellProperties;
			return (properties.Mask & mask) != 0 ? properties : null;
		}
	}
}
