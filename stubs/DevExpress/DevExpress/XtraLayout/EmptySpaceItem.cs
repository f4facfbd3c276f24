// Stand-in for DevExpress.XtraLayout.EmptySpaceItem: a layout item that only takes room.
namespace DevExpress.XtraLayout {
	public class EmptySpaceItem : BaseLayoutItem {
		public override string TypeName { get { return "EmptySpaceItem"; } }
	}
}
