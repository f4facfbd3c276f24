// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a text editor with a drop-down list of items (a ComboBox inside the edit).
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class ComboBoxEdit : TextEdit {
		protected override Control CreateBox() { return new ComboBox(); }
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
		protected internal override void OnPropertiesChanged() {
			base.OnPropertiesChanged();
			ComboBox combo = (ComboBox)Box;
			combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			combo.Sorted = Properties.Sorted;
			combo.Items.Clear();
			combo.Items.AddRange(Properties.Items.ToArray());
		}
	}
}
