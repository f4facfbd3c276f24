// Stand-in for DevExpress.XtraCharts.UI.CreateExportBaseItem: the chart ribbon's export menu command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateExportBaseItem : DevExpress.XtraBars.BarSubItem {
	}
}
