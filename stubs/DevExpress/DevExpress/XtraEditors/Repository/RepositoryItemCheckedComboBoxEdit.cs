// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit: the settings of a drop-down of
// check boxes: its items, whether several may be checked and the separator of the checked values.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit {
		public RepositoryItemCheckedComboBoxEdit() { Items = new CheckedListBoxItemCollection(); }
		public CheckedListBoxItemCollection Items { get; private set; }
		public bool AllowMultiSelect { get; set; } = true;
		public char SeparatorChar { get; set; } = ',';
		public int MaxDisplayTextLength { get; set; }
		public bool IncrementalSearch { get; set; }
		public bool SelectAllItemVisible { get; set; } = true;
		public int DropDownRows { get; set; } = 7;
	}
}
