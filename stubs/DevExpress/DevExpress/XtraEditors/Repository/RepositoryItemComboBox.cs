// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: a combo box's settings: its items and whether they are sorted.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemComboBox : RepositoryItemButtonEdit {
		bool sorted;
		public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(OnPropertiesChanged); }
		public ComboBoxItemCollection Items { get; private set; }
		public bool Sorted { get { return sorted; } set { sorted = value; OnPropertiesChanged(); } }
	}
}
