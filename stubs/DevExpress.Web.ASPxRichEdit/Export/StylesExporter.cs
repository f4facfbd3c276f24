// Stand-in for the web rich edit's StylesExporter: a document's character, paragraph and table styles by name, and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class StylesExporter {
		public static Hashtable ToHashtable(DocumentModel documentModel, WebCaches webCaches) {
			return new Hashtable {
				{ "character", ExportHelper.ToArrayList(documentModel.CharacterStyles, s => new Hashtable { { "name", s.StyleName }, { "format", webCaches.CharacterFormattingExporter.GetIndex(s.CharacterProperties.Info) } }) },
				{ "paragraph", ExportHelper.ToArrayList(documentModel.ParagraphStyles, s => new Hashtable { { "name", s.StyleName }, { "format", webCaches.ParagraphFormattingExporter.GetIndex(s.ParagraphProperties.Info) } }) },
				{ "table", ExportHelper.ToArrayList(documentModel.TableStyles, s => new Hashtable { { "name", s.StyleName } }) } };
		}
		public static void FromHashtable(DocumentModel documentModel, Hashtable ht, WebCaches webCaches) {
			foreach (Hashtable style in (ArrayList)ht["character"] ?? new ArrayList())
				if (documentModel.CharacterStyles.GetStyleIndexByName((string)style["name"]) < 0) documentModel.CharacterStyles.Add(new CharacterStyle(documentModel, (string)style["name"]));
			foreach (Hashtable style in (ArrayList)ht["paragraph"] ?? new ArrayList())
				if (documentModel.ParagraphStyles.GetStyleIndexByName((string)style["name"]) < 0) documentModel.ParagraphStyles.Add(new ParagraphStyle(documentModel, (string)style["name"]));
			foreach (Hashtable style in (ArrayList)ht["table"] ?? new ArrayList())
				if (documentModel.TableStyles.GetStyleIndexByName((string)style["name"]) < 0) documentModel.TableStyles.Add(new TableStyle(documentModel, (string)style["name"]));
		}
	}
}
