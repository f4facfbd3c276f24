// Stand-in for DevExpress.XtraRichEdit.PdfBookmarkDisplayMode: whether bookmarks go to a PDF's navigation pane.
namespace DevExpress.XtraRichEdit {
	public enum PdfBookmarkDisplayMode { None, Default, Hidden }
}
