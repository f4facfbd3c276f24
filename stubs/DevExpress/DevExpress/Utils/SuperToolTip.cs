// Stand-in for DevExpress.Utils.SuperToolTip: a tooltip of several items (a title, texts).
using System.Collections.Generic;
namespace DevExpress.Utils {
	public class SuperToolTip {
		public SuperToolTip() { Items = new List<BaseToolTipItem>(); }
		public List<BaseToolTipItem> Items { get; private set; }
		public void Setup(SuperToolTipSetupArgs args) {
			Items.Clear();
			Items.Add(new ToolTipTitleItem { Text = args.Title.Text });
			Items.Add(new ToolTipItem { Text = args.Contents.Text });
		}
	}
}
