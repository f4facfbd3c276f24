// Stand-in for DevExpress.XtraLayout.LayoutControlItem: a layout item that holds a control (an editor) under its caption.
using System.Windows.Forms;
namespace DevExpress.XtraLayout {
	public class LayoutControlItem : BaseLayoutItem {
		public Control Control { get; set; }
	}
}
