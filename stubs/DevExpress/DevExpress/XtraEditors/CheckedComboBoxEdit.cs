// Stand-in for DevExpress.XtraEditors.CheckedComboBoxEdit: a drop-down of check boxes; its edit value is the checked
// items' values joined by the separator (a text box showing them here).
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class CheckedComboBoxEdit : PopupBaseEdit {
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckedComboBoxEdit(); }
		public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
		/// <summary>Sets the checked items' values as the edit value.</summary>
		public void RefreshEditValue() {
			EditValue = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(item => item.CheckState == CheckState.Checked).Select(item => System.Convert.ToString(item.Value)));
		}
	}
}
