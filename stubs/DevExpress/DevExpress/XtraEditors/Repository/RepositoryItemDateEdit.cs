// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemDateEdit: a date editor's settings.
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemDateEdit : RepositoryItemButtonEdit {
	}
}
