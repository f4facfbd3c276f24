// Stand-in for DevExpress.XtraRichEdit.RichEditBookmarkVisibility: when bookmarks are shown.
namespace DevExpress.XtraRichEdit {
	public enum RichEditBookmarkVisibility { Auto, Visible, Hidden }
}
