// Stand-in for DevExpress.XtraCharts.UI.ExportToXLSXChartItem: the chart ribbon's export to XLSX command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToXLSXChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
