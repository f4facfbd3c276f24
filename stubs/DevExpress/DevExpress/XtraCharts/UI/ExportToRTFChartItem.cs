// Stand-in for DevExpress.XtraCharts.UI.ExportToRTFChartItem: the chart ribbon's export to RTF command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToRTFChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
