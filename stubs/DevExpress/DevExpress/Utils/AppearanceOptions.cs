// Stand-in for DevExpress.Utils.AppearanceOptions: which of an appearance's settings are used.
namespace DevExpress.Utils {
	public class AppearanceOptions {
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseImage { get; set; }
		public bool UseTextOptions { get; set; }
	}
}
