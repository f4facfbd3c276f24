// Stand-in for DevExpress.XtraCharts.UI.CreateRotatedBarBaseItem: the chart ribbon's rotated bar series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateRotatedBarBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
