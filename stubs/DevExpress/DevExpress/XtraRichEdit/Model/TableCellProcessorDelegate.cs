// Stand-in for the rich-edit model's TableCellProcessorDelegate: work done on each cell of a table.
namespace DevExpress.XtraRichEdit.Model {
	public delegate void TableCellProcessorDelegate(TableCell cell);
}
