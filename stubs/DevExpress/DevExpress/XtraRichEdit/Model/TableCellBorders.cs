// Stand-in for the rich-edit model's TableCellBorders: the four borders of a cell.
namespace DevExpress.XtraRichEdit.Model {
	public class TableCellBorders {
		public TableCellBorders() { LeftBorder = new BorderBase(); RightBorder = new BorderBase(); TopBorder = new BorderBase(); BottomBorder = new BorderBase(); }
		public BorderBase LeftBorder { get; private set; }
		public BorderBase RightBorder { get; private set; }
		public BorderBase TopBorder { get; private set; }
		public BorderBase BottomBorder { get; private set; }
		public void CopyFrom(TableCellBorders source) {
			LeftBorder.CopyFrom(source.LeftBorder); RightBorder.CopyFrom(source.RightBorder);
			TopBorder.CopyFrom(source.TopBorder); BottomBorder.CopyFrom(source.BottomBorder);
		}
	}
}
