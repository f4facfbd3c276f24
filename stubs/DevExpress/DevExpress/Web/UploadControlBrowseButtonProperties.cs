// Stand-in for DevExpress.Web.UploadControlBrowseButtonProperties: the upload control's browse button (its text).
namespace DevExpress.Web {
	public class UploadControlBrowseButtonProperties {
		public string Text { get; set; }
	}
}
