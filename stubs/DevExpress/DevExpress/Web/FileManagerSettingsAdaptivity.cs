// Stand-in for DevExpress.Web.FileManagerSettingsAdaptivity: whether a file manager adapts its layout to narrow screens.
namespace DevExpress.Web {
	public class FileManagerSettingsAdaptivity {
		public bool Enabled { get; set; }
	}
}
