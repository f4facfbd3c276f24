// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit: a memo editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemMemoEdit : RepositoryItemTextEdit {
		public bool WordWrap { get; set; } = true;
		public int LinesCount { get; set; }
	}
}
