// Stand-in for DevExpress.XtraCharts.UI.ExportToGIFChartItem: the chart ribbon's export to GIF command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToGIFChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
