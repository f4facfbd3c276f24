// Stand-in for DevExpress.Utils.AppearanceOptions: which of an appearance's settings are used.
namespace DevExpress.Utils {
	public class AppearanceOptions {
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
	}
}
