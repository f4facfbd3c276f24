// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: a combo box's settings: its items and whether they are sorted;
// SelectedValueChanged follows the editors that use them.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemComboBox : RepositoryItemButtonEdit {
		bool sorted;
		public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(OnPropertiesChanged); }
		public ComboBoxItemCollection Items { get; private set; }
		public bool Sorted { get { return sorted; } set { sorted = value; OnPropertiesChanged(); } }
		/// <summary>Raised when an editor with these settings gets another value.</summary>
		public event System.EventHandler SelectedValueChanged;
		internal void OnSelectedValueChanged(object editor) { SelectedValueChanged?.Invoke(editor, System.EventArgs.Empty); }
	}
}
