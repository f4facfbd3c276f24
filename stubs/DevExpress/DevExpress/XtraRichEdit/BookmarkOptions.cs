// Stand-in for DevExpress.XtraRichEdit.BookmarkOptions: how bookmarks are shown and named.
using System.Drawing;
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class BookmarkOptions : BaseOptions {
		protected readonly Color defaultColor = Color.FromArgb(0x7F, 0x7F, 0x7F);
		public BookmarkOptions() { Color = defaultColor; CaseSensitiveNames = true; }
		public virtual ConflictNameAction ConflictNameResolution { get; set; }
		public virtual PdfBookmarkDisplayMode DisplayBookmarksInPdfNavigationPane { get; set; }
		public virtual Color Color { get; set; }
		public virtual RichEditBookmarkVisibility Visibility { get; set; }
		public virtual bool CaseSensitiveNames { get; set; }
	}
}
