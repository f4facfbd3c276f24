// Stand-in for a ribbon gallery's layout (DevExpress.XtraBars.Ribbon): its columns and rows.
namespace DevExpress.XtraBars.Ribbon {
	public class GalleryControlGallery {
		public int ColumnCount { get; set; }
		public int RowCount { get; set; }
		public System.Drawing.Size ImageSize { get; set; }
	}
}
