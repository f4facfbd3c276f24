// Stand-in for DevExpress.XtraCharts.ViewType: how a series is drawn.
namespace DevExpress.XtraCharts {
	public enum ViewType { Bar, Line, Pie, Funnel, Area, Point }
}
