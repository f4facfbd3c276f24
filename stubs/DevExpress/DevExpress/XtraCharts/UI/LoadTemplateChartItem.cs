// Stand-in for DevExpress.XtraCharts.UI.LoadTemplateChartItem: the chart ribbon's load template command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class LoadTemplateChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
