// Stand-in for DevExpress.XtraBars.BarEditItem: an editor in a bar (a combo box for a combo box's settings); its value is EditValue.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraBars {
	public class BarEditItem : BarItem {
		object editValue;
		public RepositoryItem Edit { get; set; }
		public int EditWidth { get; set; }
		public object EditValue {
			get { return editValue; }
			set {
				if (Equals(editValue, value)) return;
				editValue = value;
				Update();
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		public event EventHandler EditValueChanged;
		internal override ToolStripItem CreateStripItem() {
			ToolStripComboBox box = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			if (EditWidth > 0) box.Width = EditWidth;
			box.DropDown += (s, e) => Fill(box);
			// As in DevExpress, the in-place editor raises SelectedValueChanged holding the new value; the item's
			// EditValue follows only after that, when the editor posts its value.
			DevExpress.XtraEditors.BaseEdit editor = new DevExpress.XtraEditors.BaseEdit();
			box.SelectedIndexChanged += (s, e) => {
				editor.EditValue = box.SelectedItem;
				RepositoryItemComboBox combo = Edit as RepositoryItemComboBox;
				if (combo != null) combo.OnSelectedValueChanged(editor);
				EditValue = box.SelectedItem;
			};
			return Track(box);
		}
		void Fill(ToolStripComboBox box) {
			RepositoryItemComboBox combo = Edit as RepositoryItemComboBox;
			if (combo == null) return;
			box.Items.Clear();
			box.Items.AddRange(combo.Items.ToArray());
		}
		internal override void UpdateItem(ToolStripItem item) {
			base.UpdateItem(item);
			ToolStripComboBox box = (ToolStripComboBox)item;
			Fill(box);
			box.SelectedItem = editValue;
		}
	}
}
