// Stand-in for DevExpress.XtraCharts.UI.ExportToBMPChartItem: the chart ribbon's export to BMP command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToBMPChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
