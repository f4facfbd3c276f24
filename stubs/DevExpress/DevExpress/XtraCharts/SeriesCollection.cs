// Stand-in for DevExpress.XtraCharts.SeriesCollection: a chart's series.
using System.Collections.ObjectModel;
namespace DevExpress.XtraCharts {
	public class SeriesCollection : Collection<Series> {
	}
}
