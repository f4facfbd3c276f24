// Stand-in for DevExpress.Web.RibbonItemBase: a ribbon item's name, caption, tooltip, access key and group.
namespace DevExpress.Web {
	public abstract class RibbonItemBase {
		protected RibbonItemBase() { }
		protected RibbonItemBase(string name, RibbonItemSize size) { Name = name; Size = size; }
		public virtual string Name { get; set; }
		public string Text { get; set; }
		public string ToolTip { get; set; }
		public string AccessKey { get; set; }
		public string SubGroupName { get; set; }
		public bool BeginGroup { get; set; }
		public RibbonItemSize Size { get; set; }
		protected virtual string GetName() { return Name; }
		protected virtual string GetText() { return Text; }
		protected virtual string GetToolTip() { return ToolTip; }
		protected virtual string GetAccessKey() { return AccessKey; }
		protected virtual string GetSubGroupName() { return SubGroupName; }
	}
}
