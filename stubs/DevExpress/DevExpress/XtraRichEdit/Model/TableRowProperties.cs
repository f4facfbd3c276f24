// Stand-in for the rich-edit model's TableRowProperties: a row's height (twips) and header mark.
namespace DevExpress.XtraRichEdit.Model {
	public class TableRowProperties {
		public int Height { get; set; }
		public bool Header { get; set; }
	}
}
