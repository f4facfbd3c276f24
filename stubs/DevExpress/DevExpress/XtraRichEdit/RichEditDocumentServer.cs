// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServer: a document opened, read and saved without a view; its mail merge fills the MERGEFIELD fields once per record of a DataTable.
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native.Implementation;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit {
	public class RichEditDocumentServer : InternalRichEditDocumentServer, IDisposable {
		public RichEditDocumentServerOptions Options { get; } = new RichEditDocumentServerOptions();
		public virtual void Dispose() { }
		public void CreateNewDocument(bool raiseDocumentClosing) { CreateNewDocument(); }
		public void LoadDocumentTemplate(string fileName, DocumentFormat format) { LoadDocument(fileName, format); DocumentModel.DocumentSaveOptions.CurrentFileName = null; }
		// The document becomes the HTML's text: <br> and block ends break lines, other white space is one space, tags are dropped.
		public string HtmlText {
			set {
				string text = Regex.Replace(Regex.Replace(value ?? "", @"\s+", " "), @"<br\s*/?>|</(p|div|tr|li|h\d)>", "\n", RegexOptions.IgnoreCase);
				text = System.Web.HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
				LoadDocument(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Regex.Replace(text, " *\n *", "\n").Trim())), DocumentFormat.PlainText);
			}
		}
		public void BeginUpdate() { DocumentModel.BeginUpdate(); }
		public void EndUpdate() { DocumentModel.EndUpdate(); }
		// One copy of the document per record, each after a page break; a merge field whose name is a column (any case) shows that
		// record's value as text, one naming no column shows nothing; other fields stay. The result is saved to the file.
		public void MailMerge(string fileName, DocumentFormat format) {
			DataTable records = Options.MailMerge.DataSource as DataTable ?? (Options.MailMerge.DataSource as DataView)?.ToTable();
			if (records == null) throw new InvalidOperationException("The mail merge data source must be a DataTable.");
			RichEditDocumentServer result = new RichEditDocumentServer();
			PieceTable target = result.DocumentModel.MainPieceTable;
			bool first = true;
			foreach (DataRow record in records.Rows) {
				bool firstOfRecord = true;
				foreach (Paragraph paragraph in DocumentModel.MainPieceTable.Paragraphs) {
					Paragraph copy = first ? target.Paragraphs[0] : target.AddParagraph();
					if (firstOfRecord && !first) copy.AddRun(new TextRun("\f"));
					first = firstOfRecord = false;
					foreach (TextRunBase run in paragraph.Runs) {
						string name = run is TextRun && ((TextRun)run).Field != null ? ((TextRun)run).Field.MergeFieldName : null;
						string value = null;
						if (name != null) value = records.Columns.Contains(name) ? Convert.ToString(record[name], CultureInfo.CurrentCulture) : "";
						copy.AddRun(NativeSubDocument.CopyRun(run, target, value));
					}
				}
			}
			result.SaveDocument(fileName, format);
		}
	}
}
