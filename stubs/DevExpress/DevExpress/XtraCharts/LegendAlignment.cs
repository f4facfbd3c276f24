// Stand-in for DevExpress.XtraCharts.LegendAlignmentHorizontal and LegendAlignmentVertical: where a legend stands.
namespace DevExpress.XtraCharts {
	public enum LegendAlignmentHorizontal { LeftOutside, Left, Center, Right, RightOutside }
	public enum LegendAlignmentVertical { TopOutside, Top, Center, Bottom, BottomOutside }
}
