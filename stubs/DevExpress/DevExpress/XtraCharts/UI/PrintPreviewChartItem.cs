// Stand-in for DevExpress.XtraCharts.UI.PrintPreviewChartItem: the chart ribbon's print preview command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class PrintPreviewChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
