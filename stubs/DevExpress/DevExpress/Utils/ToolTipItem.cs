// Stand-in for DevExpress.Utils.ToolTipItem: a text of a super tooltip.
namespace DevExpress.Utils {
	public class ToolTipItem : BaseToolTipItem {
		public string Text { get; set; }
		public int LeftIndent { get; set; }
	}
}
