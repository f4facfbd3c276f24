// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit: a text editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemTextEdit : RepositoryItem {
		char passwordChar;
		int maxLength;
		System.Windows.Forms.CharacterCasing casing;
		public RepositoryItemTextEdit() { Mask = new DevExpress.XtraEditors.Mask.MaskProperties(); }
		public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; private set; }
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }
		public System.Windows.Forms.CharacterCasing CharacterCasing { get { return casing; } set { casing = value; OnPropertiesChanged(); } }
		public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnPropertiesChanged(); } }
	}
}
