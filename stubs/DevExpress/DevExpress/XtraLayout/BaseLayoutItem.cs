// Stand-in for DevExpress.XtraLayout.BaseLayoutItem: an item of a layout control: its name, caption and whether it is shown.
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;
namespace DevExpress.XtraLayout {
	public class BaseLayoutItem {
		LayoutVisibility visibility;
		internal LayoutControl Owner { get; set; }
		internal readonly Label Label = new Label { AutoEllipsis = true };
		public string Name { get; set; }
		public string Text { get; set; }
		public LayoutVisibility Visibility {
			get { return visibility; }
			set { visibility = value; if (Owner != null) Owner.ArrangeItems(); }
		}
	}
}
