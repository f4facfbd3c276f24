// Stand-in for DevExpress.XtraCharts.Legend: where a chart's legend stands and whether it is shown.
using DevExpress.Utils;
namespace DevExpress.XtraCharts {
	public class Legend {
		public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.RightOutside;
		public LegendAlignmentVertical AlignmentVertical { get; set; } = LegendAlignmentVertical.Top;
		public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
	}
}
