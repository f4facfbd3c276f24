// Stand-in for the web rich edit's WebCaches: what is sent to the client once and named by number afterwards (fonts, formats, row and cell properties), and the piece tables still to send.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class WebCaches {
		public WebFontInfoCache fontInfoCache;
		public WebCaches(HashSet<int> knownCacheIds, WebFontInfoCache fontInfoCache, DocumentModel documentModel) {
			KnownCacheIds = knownCacheIds;
			this.fontInfoCache = fontInfoCache;
			DocumentModel = documentModel;
			AdditionalPieceTables = new List<LoadPieceTableParameters>();
			CharacterFormattingExporter = new CharacterFormattingExporter(fontInfoCache);
			ParagraphFormattingExporter = new ParagraphFormattingExporter();
			TableRowPropertiesCache = new TableRowPropertiesCache();
			TableCellPropertiesCache = new TableCellPropertiesCache();
		}
		public HashSet<int> KnownCacheIds { get; private set; }
		public DocumentModel DocumentModel { get; private set; }
		public List<LoadPieceTableParameters> AdditionalPieceTables { get; private set; }
		public CharacterFormattingExporter CharacterFormattingExporter { get; private set; }
		public ParagraphFormattingExporter ParagraphFormattingExporter { get; private set; }
		public TableRowPropertiesCache TableRowPropertiesCache { get; private set; }
		public TableCellPropertiesCache TableCellPropertiesCache { get; private set; }
		public Hashtable ToHashtable(bool includeFonts, bool includeSubDocuments) {
			Hashtable ht = new Hashtable();
			if (includeFonts) ExportHelper.HtAdd(ht, JSONCachesDataProperty.FontInfos, fontInfoCache.ToArrayList());
			ExportHelper.HtAdd(ht, JSONCachesDataProperty.CharacterFormatting, CharacterFormattingExporter.ToArrayList());
			ExportHelper.HtAdd(ht, JSONCachesDataProperty.ParagraphFormatting, ParagraphFormattingExporter.ToArrayList());
			ExportHelper.HtAdd(ht, JSONCachesDataProperty.TableRowProperties, TableRowPropertiesCache.ToArrayList());
			ExportHelper.HtAdd(ht, JSONCachesDataProperty.TableCellProperties, TableCellPropertiesCache.ToArrayList());
			if (includeSubDocuments) {
				Hashtable subDocuments = new Hashtable();
				foreach (LoadPieceTableParameters parameters in AdditionalPieceTables)
					subDocuments[parameters.PieceTable.Id.ToString()] = PieceTableExporter.ToHashtable(parameters.PieceTable, this, parameters.StartPosition, parameters.Length, parameters.MaxChunkLength);
				ExportHelper.HtAdd(ht, JSONCachesDataProperty.SubDocuments, subDocuments);
			}
			return ht;
		}
		// Reads the fonts the client knows, so the formats that follow can name them.
		public void FromHashtable(Hashtable json, WebCaches webCaches, DocumentModel documentModel) {
			ArrayList fonts = json[JSONImportHelper.StringKey(JSONCachesDataProperty.FontInfos)] as ArrayList;
			if (fonts != null) foreach (object font in fonts) webCaches.fontInfoCache.GetIndex((string)font);
		}
	}
}
