// Stand-in for the rich-edit model's TableProperties: a table's width, indent and cell spacing (twips).
namespace DevExpress.XtraRichEdit.Model {
	public class TableProperties {
		public int PreferredWidth { get; set; }
		public int TableIndent { get; set; }
		public int CellSpacing { get; set; }
	}
}
