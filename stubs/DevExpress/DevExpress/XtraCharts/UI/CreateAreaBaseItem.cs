// Stand-in for DevExpress.XtraCharts.UI.CreateAreaBaseItem: the chart ribbon's area series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateAreaBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
