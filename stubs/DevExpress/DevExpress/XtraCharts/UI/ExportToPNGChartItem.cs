// Stand-in for DevExpress.XtraCharts.UI.ExportToPNGChartItem: the chart ribbon's export to PNG command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToPNGChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
