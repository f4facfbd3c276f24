// Stand-in for DevExpress.Utils.BaseToolTipItem: an item of a super tooltip.
namespace DevExpress.Utils {
	public class BaseToolTipItem {
	}
}
