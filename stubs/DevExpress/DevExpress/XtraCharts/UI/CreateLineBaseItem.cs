// Stand-in for DevExpress.XtraCharts.UI.CreateLineBaseItem: the chart ribbon's line series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateLineBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
