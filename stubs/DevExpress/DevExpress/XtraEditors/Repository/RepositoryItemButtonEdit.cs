// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit: the settings of an editor with buttons: the buttons and whether text can be typed.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
		TextEditStyles textEditStyle;
		public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); }
		public EditorButtonCollection Buttons { get; private set; }
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }
	}
}
