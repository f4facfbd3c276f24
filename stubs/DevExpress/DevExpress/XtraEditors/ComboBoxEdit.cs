// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a text editor with a drop-down list of items (a ComboBox inside the edit);
// the chosen item is its edit value.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class ComboBoxEdit : PopupBaseEdit {
		protected override Control CreateBox() {
			ComboBox combo = new ComboBox();
			combo.SelectedIndexChanged += (s, e) => {
				if (combo.SelectedIndex >= 0) EditValue = combo.SelectedItem;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			};
			combo.DropDown += (s, e) => OnPopup();
			return combo;
		}
		public event EventHandler SelectedIndexChanged;
		public int SelectedIndex {
			get { return ((ComboBox)Box).SelectedIndex; }
			set { ((ComboBox)Box).SelectedIndex = value; }
		}
		public object SelectedItem {
			get { return ((ComboBox)Box).SelectedItem; }
			set { ((ComboBox)Box).SelectedItem = value; }
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
		protected internal override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			ComboBox combo = (ComboBox)Box;
			combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			combo.Sorted = Properties.Sorted;
			object value = EditValue;
			combo.Items.Clear();
			combo.Items.AddRange(Properties.Items.Select(i => i ?? "").ToArray()); // an item of no text (null) shows as an empty line
			if (value != null && combo.Items.Contains(value)) combo.SelectedItem = value;
		}
	}
}
