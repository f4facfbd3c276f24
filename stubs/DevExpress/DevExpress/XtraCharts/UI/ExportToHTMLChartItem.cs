// Stand-in for DevExpress.XtraCharts.UI.ExportToHTMLChartItem: the chart ribbon's export to HTML command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToHTMLChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
