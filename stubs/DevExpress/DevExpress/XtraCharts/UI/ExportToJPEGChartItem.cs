// Stand-in for DevExpress.XtraCharts.UI.ExportToJPEGChartItem: the chart ribbon's export to JPEG command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToJPEGChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
