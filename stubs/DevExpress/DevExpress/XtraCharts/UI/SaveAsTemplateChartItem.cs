// Stand-in for DevExpress.XtraCharts.UI.SaveAsTemplateChartItem: the chart ribbon's save as template command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class SaveAsTemplateChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
