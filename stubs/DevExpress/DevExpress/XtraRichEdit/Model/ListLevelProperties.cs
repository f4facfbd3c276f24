// Stand-in for the rich-edit model's ListLevelProperties: a list level's start number, number format and display text.
namespace DevExpress.XtraRichEdit.Model {
	public class ListLevelProperties {
		public int Start { get; set; } = 1;
		public int Format { get; set; }
		public string DisplayFormatString { get; set; }
	}
}
