// Stand-in for DevExpress.XtraCharts.UI.CreateBarBaseItem: the chart ribbon's bar series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateBarBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
