// Stand-in for DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor: an HTML text editor (its HTML in a text area, posted back)
// that exports its content: as a MIME web archive (Mht: the HTML as it is), or through the document server as text,
// RTF, Word or PDF.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using DevExpress.XtraRichEdit;
using RichFormat = DevExpress.XtraRichEdit.DocumentFormat;
namespace DevExpress.Web.ASPxHtmlEditor {
	public class ASPxHtmlEditor : ASPxWebControl, IPostBackDataHandler {
		public string Html { get { return (string)ViewState["Html"] ?? ""; } set { ViewState["Html"] = value; } }
		public void Export(HtmlEditorExportFormat format, Stream outputStream) {
			if (format == HtmlEditorExportFormat.Mht) {
				string html = Convert.ToBase64String(Encoding.UTF8.GetBytes("<html><body>" + Html + "</body></html>"), Base64FormattingOptions.InsertLineBreaks);
				byte[] mht = Encoding.ASCII.GetBytes("MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"----=_NextPart_000\"; type=\"text/html\"\r\n\r\n" +
					"------=_NextPart_000\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: base64\r\n\r\n" + html + "\r\n\r\n------=_NextPart_000--\r\n");
				outputStream.Write(mht, 0, mht.Length);
				return;
			}
			RichEditDocumentServer server = new RichEditDocumentServer();
			server.HtmlText = Html;
			switch (format) {
				case HtmlEditorExportFormat.Txt: server.SaveDocument(outputStream, RichFormat.PlainText); break;
				case HtmlEditorExportFormat.Rtf: server.SaveDocument(outputStream, RichFormat.Rtf); break;
				case HtmlEditorExportFormat.Docx: server.SaveDocument(outputStream, RichFormat.OpenXml); break;
				case HtmlEditorExportFormat.Pdf: server.ExportToPdf(outputStream, null); break;
				default: throw new NotSupportedException("Exporting to " + format + " is not supported.");
			}
		}
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
			string posted = postCollection[postDataKey];
			if (posted == null || posted == Html) return false;
			Html = posted;
			return true;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent() { }
		protected override void Render(HtmlTextWriter writer) {
			writer.Write("<textarea id=\"" + ClientID + "\" name=\"" + UniqueID + "\" rows=\"12\" cols=\"80\">" + HttpUtility.HtmlEncode(Html) + "</textarea>");
		}
	}
}
