// Stand-in for DevExpress.XtraLayout.BaseLayoutItem: an item of a layout control: its name, caption (and its look)
// and whether it and the caption are shown, the group it stands in, and its place and size.
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;
namespace DevExpress.XtraLayout {
	public class BaseLayoutItem : System.IDisposable {
		LayoutVisibility visibility;
		internal LayoutControl Owner { get; set; }
		internal readonly Label Label = new Label { AutoEllipsis = true };
		public string Name { get; set; }
		public string Text { get; set; }
		public bool TextVisible { get; set; } = true;
		public DevExpress.Utils.AppearanceObject AppearanceItemCaption { get; } = new DevExpress.Utils.AppearanceObject();
		/// <summary>The name of the group the item stands in (empty for the root).</summary>
		public string ParentName { get; set; } = "";
		/// <summary>The kind of item, as a layout file names it.</summary>
		public virtual string TypeName { get { return "LayoutControlItem"; } }
		public virtual bool IsGroup { get { return false; } }
		public System.Drawing.Point Location { get; set; }
		public System.Drawing.Size Size { get; set; }
		public virtual void Dispose() { }
		public LayoutVisibility Visibility {
			get { return visibility; }
			set { visibility = value; if (Owner != null) Owner.ArrangeItems(); }
		}
	}
}
