// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemProgressBar: a progress bar's settings with its maximum (100 unless set).
namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar {
		int maximum = 100;
		public int Minimum { get; set; }
		public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
	}
}
