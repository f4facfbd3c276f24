// Stand-in for DevExpress.Web.RibbonGalleryBarItem: a ribbon gallery whose entries are images of a set size.
namespace DevExpress.Web {
	public class RibbonGalleryBarItem : RibbonItemBase {
		public int ImageWidth { get; set; }
		public int ImageHeight { get; set; }
	}
}
