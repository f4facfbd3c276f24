// Stand-in for DevExpress.XtraCharts.UI.ChangePaletteGalleryBaseItem: the chart ribbon's palette command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ChangePaletteGalleryBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
