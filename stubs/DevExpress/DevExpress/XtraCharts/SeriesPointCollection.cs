// Stand-in for DevExpress.XtraCharts.SeriesPointCollection: a series' points in order.
using System.Collections.ObjectModel;
namespace DevExpress.XtraCharts {
	public class SeriesPointCollection : Collection<SeriesPoint> {
		public void AddRange(SeriesPoint[] points) { foreach (SeriesPoint point in points) Add(point); }
	}
}
