// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit: a number editor's settings: its range.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
		public decimal MinValue { get; set; }
		public decimal MaxValue { get; set; }
	}
}
