// Stand-in for DevExpress.XtraCharts.UI.PrintChartItem: the chart ribbon's print command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class PrintChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
