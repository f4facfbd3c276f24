// Stand-in for DevExpress.XtraCharts.UI.RunDesignerChartItem: the chart ribbon's run designer command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class RunDesignerChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
