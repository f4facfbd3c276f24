// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit: a check box's settings, with the texts shown
// for its two states.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemCheckEdit : RepositoryItem {
		public object DisplayValueChecked { get; set; }
		public object DisplayValueUnchecked { get; set; }
	}
}
