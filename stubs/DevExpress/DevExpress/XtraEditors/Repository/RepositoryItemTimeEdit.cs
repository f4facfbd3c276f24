// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit: a time editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemTimeEdit : RepositoryItemButtonEdit {
		public TimeEditStyle TimeEditStyle { get; set; }
	}
}
