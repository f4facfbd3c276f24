// Stand-in for DevExpress.XtraCharts.UI.CreateExportToImageBaseItem: the chart ribbon's export to image menu command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateExportToImageBaseItem : DevExpress.XtraBars.BarSubItem {
	}
}
