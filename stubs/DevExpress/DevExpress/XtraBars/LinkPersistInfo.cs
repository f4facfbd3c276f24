// Stand-in for DevExpress.XtraBars.LinkPersistInfo: a link of a bar or menu to one of the manager's items (with a
// group line before it, or its own caption and look).
namespace DevExpress.XtraBars {
	public class LinkPersistInfo {
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item) { PaintStyle = paintStyle; }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, string keyTip, BarItemPaintStyle paintStyle)
			: this(item, beginGroup) { PaintStyle = paintStyle; Width = width; }
		public BarItem Item { get; private set; }
		public bool BeginGroup { get; private set; }
		public BarItemPaintStyle PaintStyle { get; private set; }
		public int Width { get; private set; }
	}
}
