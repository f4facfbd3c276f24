// Stand-in for an HTML writer: a paragraph per <p>, bold/italic/underline, and merge fields shown by name («Name») or by their result.
using System.Net;
using System.Text;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.Export.Html {
	public static class HtmlExporter {
		public static string Export(DocumentModel model) {
			return "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"></head><body>\r\n" + ExportBody(model, false) + "</body></html>\r\n";
		}
		public static string ExportBody(DocumentModel model, bool showMergeFieldNames) {
			StringBuilder html = new StringBuilder();
			foreach (Paragraph paragraph in model.MainPieceTable.Paragraphs) {
				html.Append("<p>");
				if (paragraph.Runs.Count == 0) html.Append("&nbsp;");
				foreach (TextRunBase run in paragraph.Runs) {
					TextRun textRun = run as TextRun;
					if (textRun == null) continue;
					if (textRun.Field != null) {
						string name = textRun.Field.MergeFieldName;
						string shown = showMergeFieldNames && name != null ? "\u00AB" + name + "\u00BB" : textRun.Text;
						html.Append("<span class=\"dxreField\"").Append(name != null ? " data-mergefield=\"" + Encode(name) + "\"" : "").Append('>').Append(Encode(shown)).Append("</span>");
						continue;
					}
					CharacterFormattingInfo info = run.CharacterProperties.Info;
					string text = Encode(textRun.Text);
					if (info.FontBold) text = "<b>" + text + "</b>";
					if (info.FontItalic) text = "<i>" + text + "</i>";
					if (info.FontUnderline) text = "<u>" + text + "</u>";
					html.Append(text);
				}
				html.Append("</p>\r\n");
			}
			return html.ToString();
		}
		static string Encode(string text) { return WebUtility.HtmlEncode(text).Replace("\t", "&emsp;").Replace("\v", "<br/>"); }
	}
}
