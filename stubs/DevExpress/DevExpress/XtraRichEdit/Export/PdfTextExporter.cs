// Stand-in for a PDF writer: the paragraphs as plain lines of Helvetica text on Letter pages (no layout engine here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
namespace DevExpress.XtraRichEdit.Export {
	public static class PdfTextExporter {
		const int LinesPerPage = 50;
		public static void Export(IEnumerable<string> lines, Stream stream, PdfExportOptions options) {
			List<string> all = lines.ToList();
			List<List<string>> pages = new List<List<string>>();
			for (int i = 0; i == 0 || i < all.Count; i += LinesPerPage) pages.Add(all.Skip(i).Take(LinesPerPage).ToList());
			List<string> objects = new List<string>();
			string kids = string.Join(" ", pages.Select((p, i) => (4 + i * 2) + " 0 R"));
			objects.Add("<< /Type /Catalog /Pages 2 0 R" + (options != null && options.ShowPrintDialogOnOpen ? " /OpenAction << /S /Named /N /Print >>" : "") + " >>");
			objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			for (int i = 0; i < pages.Count; i++) {
				StringBuilder content = new StringBuilder("BT /F1 11 Tf 14 TL 72 720 Td\n");
				foreach (string line in pages[i])
					content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ") + ") Tj T*\n");
				content.Append("ET");
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + i * 2) + " 0 R >>");
				objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
			}
			Encoding ansi = Encoding.GetEncoding(1252);
			MemoryStream pdf = new MemoryStream();
			Action<string> write = s => { byte[] b = ansi.GetBytes(s); pdf.Write(b, 0, b.Length); };
			write("%PDF-1.4\n");
			List<long> offsets = new List<long>();
			for (int i = 0; i < objects.Count; i++) {
				offsets.Add(pdf.Position);
				write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			long xref = pdf.Position;
			write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long offset in offsets) write(offset.ToString("D10") + " 00000 n \n");
			write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			pdf.Position = 0;
			pdf.CopyTo(stream);
		}
	}
}
