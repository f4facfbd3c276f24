// Stand-in for an MHT (web archive) writer: the HTML writer's page as the one part of a MIME multipart/related message.
using System;
using System.Text;
using DevExpress.XtraRichEdit.Export.Html;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.Export.Mht {
	public static class MhtExporter {
		public static string Export(DocumentModel model) {
			string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
			string html = Convert.ToBase64String(Encoding.UTF8.GetBytes(HtmlExporter.Export(model)), Base64FormattingOptions.InsertLineBreaks);
			return "MIME-Version: 1.0\r\nContent-Type: multipart/related; type=\"text/html\"; boundary=\"" + boundary + "\"\r\n\r\n"
				+ "--" + boundary + "\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: base64\r\nContent-Location: file:///document.html\r\n\r\n"
				+ html + "\r\n\r\n--" + boundary + "--\r\n";
		}
	}
}
