// Stand-in for DevExpress.Utils.SuperToolTipSetupArgs: the title and text a super tooltip is set up with.
namespace DevExpress.Utils {
	public class SuperToolTipSetupArgs {
		public ToolTipItem Title { get; } = new ToolTipTitleItem();
		public ToolTipItem Contents { get; } = new ToolTipItem();
	}
}
