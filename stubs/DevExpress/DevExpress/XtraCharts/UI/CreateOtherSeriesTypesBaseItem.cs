// Stand-in for DevExpress.XtraCharts.UI.CreateOtherSeriesTypesBaseItem: the chart ribbon's other series command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class CreateOtherSeriesTypesBaseItem : DevExpress.XtraBars.BarButtonItem {
	}
}
