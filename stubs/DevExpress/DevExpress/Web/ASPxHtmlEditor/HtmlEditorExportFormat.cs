// Stand-in for DevExpress.Web.ASPxHtmlEditor.HtmlEditorExportFormat: the formats an HTML editor exports to.
namespace DevExpress.Web.ASPxHtmlEditor {
	public enum HtmlEditorExportFormat { Rtf, Pdf, Txt, Docx, Mht, Odt }
}
