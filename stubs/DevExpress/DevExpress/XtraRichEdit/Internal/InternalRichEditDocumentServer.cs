// Stand-in for DevExpress.XtraRichEdit.Internal.InternalRichEditDocumentServer: holds a document model and reads and writes it as .docx (DocumentFormat.OpenXml), .rtf, .txt and .html (and writes .mht); a "Doc" file is read by its content and written as RTF, which Word opens under a .doc name (binary .doc is not read).
using System;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.API.Native.Implementation;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Html;
using DevExpress.XtraRichEdit.Export.Mht;
using DevExpress.XtraRichEdit.Export.OpenXml;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraRichEdit.Import.OpenXml;
using DevExpress.XtraRichEdit.Import.Rtf;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.XtraRichEdit.Internal {
	public class InternalRichEditDocumentServer {
		public InternalRichEditDocumentServer() { DocumentModel = new DocumentModel(); }
		public DocumentModel DocumentModel { get; private set; }
		public Document Document { get { return new NativeDocument(DocumentModel); } }
		public string Text {
			get { return string.Join(Environment.NewLine, DocumentModel.MainPieceTable.Paragraphs.Select(p => p.Text)); }
		}
		public void CreateNewDocument() { DocumentModel = new DocumentModel(); }
		public void LoadDocument(string fileName, DocumentFormat format) {
			using (FileStream stream = File.OpenRead(fileName)) LoadDocument(stream, format);
			DocumentModel.DocumentSaveOptions.CurrentFileName = fileName;
		}
		public void LoadDocument(Stream stream, DocumentFormat format) {
			MemoryStream content = new MemoryStream();
			stream.CopyTo(content);
			content.Position = 0;
			if (format == DocumentFormat.Doc || format == DocumentFormat.Undefined) format = DetectFormat(content.ToArray());
			DocumentModel model = new DocumentModel();
			switch (format) {
				case DocumentFormat.OpenXml: OpenXmlImporter.Import(model, content); break;
				case DocumentFormat.Rtf: RtfImporter.Import(model, new StreamReader(content, Encoding.ASCII).ReadToEnd()); break;
				case DocumentFormat.PlainText:
					string text = new StreamReader(content, true).ReadToEnd();
					string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
					for (int i = 0; i < lines.Length; i++) {
						Paragraph paragraph = i == 0 ? model.MainPieceTable.Paragraphs[0] : model.MainPieceTable.AddParagraph();
						if (lines[i].Length > 0) paragraph.AddRun(new TextRun(lines[i]));
					}
					break;
				default: throw new NotSupportedException("Reading " + format + " documents is not supported.");
			}
			model.DocumentSaveOptions.CurrentFormat = format;
			DocumentModel = model;
		}
		// OLE compound files (binary .doc) are refused: no served package reads them.
		static DocumentFormat DetectFormat(byte[] content) {
			if (content.Length >= 2 && content[0] == 'P' && content[1] == 'K') return DocumentFormat.OpenXml;
			if (content.Length >= 5 && Encoding.ASCII.GetString(content, 0, 5) == "{\\rtf") return DocumentFormat.Rtf;
			if (content.Length >= 4 && content[0] == 0xD0 && content[1] == 0xCF && content[2] == 0x11 && content[3] == 0xE0)
				throw new NotSupportedException("Binary Word 97-2003 documents cannot be read here; save the template as .docx, .rtf or .txt.");
			return DocumentFormat.PlainText;
		}
		public void SaveDocument(string fileName, DocumentFormat format) {
			using (FileStream stream = File.Create(fileName)) SaveDocument(stream, format);
			DocumentModel.DocumentSaveOptions.CurrentFileName = fileName;
		}
		public void SaveDocument(Stream stream, DocumentFormat format) {
			switch (format) {
				case DocumentFormat.OpenXml: OpenXmlExporter.Export(DocumentModel, stream); break;
				case DocumentFormat.Rtf:
				case DocumentFormat.Doc: WriteText(stream, RtfExporter.Export(DocumentModel), Encoding.ASCII); break;
				case DocumentFormat.Html: WriteText(stream, HtmlExporter.Export(DocumentModel), new UTF8Encoding(false)); break;
				case DocumentFormat.Mht: WriteText(stream, MhtExporter.Export(DocumentModel), Encoding.ASCII); break;
				case DocumentFormat.PlainText: WriteText(stream, Text, new UTF8Encoding(false)); break;
				default: throw new NotSupportedException("Writing " + format + " documents is not supported.");
			}
		}
		static void WriteText(Stream stream, string text, Encoding encoding) {
			byte[] bytes = encoding.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
		public void ExportToPdf(Stream stream, PdfExportOptions options) {
			PdfTextExporter.Export(DocumentModel.MainPieceTable.Paragraphs.Select(p => p.Text), stream, options);
		}
	}
}
