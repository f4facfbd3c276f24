// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit: a text editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemTextEdit : RepositoryItem {
		char passwordChar;
		public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
	}
}
