// Stand-in for DevExpress.XtraCharts.UI.ExportToTIFFChartItem: the chart ribbon's export to TIFF command; no chart is bound to the callers' items.
namespace DevExpress.XtraCharts.UI {
	public class ExportToTIFFChartItem : DevExpress.XtraBars.BarButtonItem {
	}
}
