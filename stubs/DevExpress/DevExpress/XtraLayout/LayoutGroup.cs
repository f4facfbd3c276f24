// Stand-in for DevExpress.XtraLayout.LayoutGroup: a group of layout items (the items name it as their parent).
using System.Collections.Generic;
namespace DevExpress.XtraLayout {
	public class LayoutGroup : BaseLayoutItem {
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
		public override string TypeName { get { return "LayoutGroup"; } }
		public override bool IsGroup { get { return true; } }
		public bool GroupBordersVisible { get; set; } = true;
		public DevExpress.Utils.DefaultBoolean EnableIndentsWithoutBorders { get; set; }
		/// <summary>Puts an item into the group.</summary>
		public void AddItem(BaseLayoutItem item) {
			item.ParentName = Name ?? "";
			Items.Add(item);
		}
	}
}
