// Stand-in for DevExpress.Web.Office.Internal.AttachmentDocumentHandlerResponse: an answer that sends a file, inline or as an attachment.
using System.Web;
namespace DevExpress.Web.Office.Internal {
	public class AttachmentDocumentHandlerResponse : DocumentHandlerResponse {
		public ResponseFileInfo ResponseFile { get; set; }
		public bool AutodetectContentType { get; set; }
		public override void Write(HttpResponse response) {
			response.ContentType = AutodetectContentType ? MimeMapping.GetMimeMapping(ResponseFile.FileName) : "application/octet-stream";
			if (ContentEncoding != null) response.ContentEncoding = ContentEncoding;
			response.AddHeader("Content-Disposition", (ResponseFile.AsAttachment ? "attachment" : "inline") + "; filename=\"" + ResponseFile.FileName + "\"");
			response.BinaryWrite(ResponseFile.Content);
		}
	}
}
