// Stand-in for DevExpress.XtraCharts.UI.ExportToMHTChartItem: the chart ribbon's export to MHT command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToMHTChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
