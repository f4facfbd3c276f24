// Stand-in for DevExpress.XtraCharts.UI.ChangeAppearanceGalleryBaseItem: the chart ribbon's appearance gallery command
// (its gallery's size); no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ChangeAppearanceGalleryBaseItem : DevExpress.XtraBars.BarButtonItem {
		public DevExpress.XtraBars.Ribbon.GalleryControlGallery Gallery { get; } = new DevExpress.XtraBars.Ribbon.GalleryControlGallery();
	}
}
