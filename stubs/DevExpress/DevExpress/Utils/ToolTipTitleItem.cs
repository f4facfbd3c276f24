// Stand-in for DevExpress.Utils.ToolTipTitleItem: the title of a super tooltip.
namespace DevExpress.Utils {
	public class ToolTipTitleItem : ToolTipItem {
	}
}
