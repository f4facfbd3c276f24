// Stand-in for DevExpress.XtraCharts.SeriesPoint: a point of a series: its argument and value.
namespace DevExpress.XtraCharts {
	public class SeriesPoint {
		public SeriesPoint(object argument, params double[] values) { Argument = System.Convert.ToString(argument); Values = values; }
		public string Argument { get; private set; }
		public double[] Values { get; private set; }
	}
}
