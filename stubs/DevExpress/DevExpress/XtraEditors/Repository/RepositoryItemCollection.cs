// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCollection: the editors' settings a component holds.
using System.Collections.Generic;
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemCollection : List<RepositoryItem> {
	}
}
