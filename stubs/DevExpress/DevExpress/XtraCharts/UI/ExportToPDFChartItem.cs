// Stand-in for DevExpress.XtraCharts.UI.ExportToPDFChartItem: the chart ribbon's export to PDF command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToPDFChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
