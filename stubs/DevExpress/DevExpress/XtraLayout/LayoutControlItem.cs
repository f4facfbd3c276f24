// Stand-in for DevExpress.XtraLayout.LayoutControlItem: a layout item that holds a control (an editor) under its caption.
using System.Windows.Forms;
namespace DevExpress.XtraLayout {
	public class LayoutControlItem : BaseLayoutItem {
		public Control Control { get; set; }
		/// <summary>What the item stands for (a data layout's item: its field's name).</summary>
		public object Tag { get; set; }
	}
}
