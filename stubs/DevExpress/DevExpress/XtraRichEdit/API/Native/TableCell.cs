// Stand-in for DevExpress.XtraRichEdit.API.Native.TableCell: a cell of a table; the model keeps no cell content, so its ranges are empty, at the table's start.
namespace DevExpress.XtraRichEdit.API.Native {
	public class TableCell {
		internal TableCell(Model.TableCell cell) {
			int start = cell.Table.StartLogPosition.ToInt();
			Range = ContentRange = new DocumentRange(cell.Table.PieceTable.DocumentModel, start, start);
		}
		public DocumentRange Range { get; private set; }
		public DocumentRange ContentRange { get; private set; }
	}
}
