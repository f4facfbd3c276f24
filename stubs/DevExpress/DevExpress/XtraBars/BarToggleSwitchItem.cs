// Stand-in for DevExpress.XtraBars.BarToggleSwitchItem: an on/off switch of a bar; a click turns it over and raises CheckedChanged.
using System.Windows.Forms;
namespace DevExpress.XtraBars {
	public class BarToggleSwitchItem : BarItem {
		bool isChecked;
		public bool Checked {
			get { return isChecked; }
			set {
				if (isChecked == value) return;
				isChecked = value;
				Update();
				CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
			}
		}
		public event ItemClickEventHandler CheckedChanged;
		internal protected override void OnClick() {
			Checked = !Checked;
			base.OnClick();
		}
		internal override void UpdateItem(ToolStripItem item) {
			base.UpdateItem(item);
			((ToolStripButton)item).Checked = isChecked;
		}
	}
}
