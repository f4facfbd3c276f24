// Stand-in for DevExpress.Web.ASPxUploadControl: a file input; a file posted with the form (multipart) raises
// FileUploadComplete.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxUploadControl : ASPxWebControl, IPostBackDataHandler {
		HttpPostedFile posted;
		public UploadControlBrowseButtonProperties BrowseButton { get; } = new UploadControlBrowseButtonProperties();
		public event FileUploadCompleteEventHandler FileUploadComplete;
		protected override void OnPreRender(System.EventArgs e) {
			Page.RegisterRequiresPostBack(this);
			base.OnPreRender(e);
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			posted = Page.Request.Files[postDataKey];
			return posted != null && posted.ContentLength > 0;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { FileUploadComplete?.Invoke(this, new FileUploadCompleteEventArgs(new UploadedFile(posted))); }
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<input type=\"file\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" title=\"" + HttpUtility.HtmlAttributeEncode(BrowseButton.Text) + "\"/>");
		}
	}
}
