// Stand-in for DevExpress.XtraLayout.TabbedControlGroup: a layout item that shows groups as tab pages.
using System.Collections.Generic;
namespace DevExpress.XtraLayout {
	public class TabbedControlGroup : BaseLayoutItem {
		public List<LayoutGroup> TabPages { get; } = new List<LayoutGroup>();
		public override string TypeName { get { return "TabbedGroup"; } }
		public override bool IsGroup { get { return true; } }
	}
}
