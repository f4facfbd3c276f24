// Stand-in for the web rich edit's NumberingListLevelExporter: a list template level as a hashtable (its numbering and its formats by number), and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class NumberingListLevelExporter {
		public static Hashtable ToHashtable(ListLevel level, WebCaches webCaches) {
			return new Hashtable {
				{ "listLevel", ListLevelPropertiesExporter.ToHashtable(level.ListLevelProperties) },
				{ "characterFormat", webCaches.CharacterFormattingExporter.GetIndex(level.CharacterProperties.Info) },
				{ "paragraphFormat", webCaches.ParagraphFormattingExporter.GetIndex(level.ParagraphProperties.Info) } };
		}
		public static void FromHashtable(DocumentModel documentModel, ListLevel level, Hashtable ht, WebCaches webCaches) {
			ListLevelPropertiesExporter.FromHashtable(ht["listLevel"] as Hashtable, level.ListLevelProperties);
		}
	}
}
