// Stand-in for DevExpress.XtraCharts.UI.ExportToXLSChartItem: the chart ribbon's export to XLS command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToXLSChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
