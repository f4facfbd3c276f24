// Stand-in for DevExpress.XtraCharts.Series: a named row of points drawn one way (bars, a line, a pie …).
namespace DevExpress.XtraCharts {
	public class Series {
		public Series(string name, ViewType viewType) { Name = name; ViewType = viewType; Points = new SeriesPointCollection(); }
		public string Name { get; set; }
		public ViewType ViewType { get; set; }
		public SeriesPointCollection Points { get; private set; }
	}
}
