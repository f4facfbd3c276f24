// Stand-in for DevExpress.XtraCharts.UI.CreatePieBaseItem: the chart ribbon's pie series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreatePieBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
