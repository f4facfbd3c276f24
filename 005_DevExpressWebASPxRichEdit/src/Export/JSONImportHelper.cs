/*
 * Reads hashtables parsed from the client's JSON back into a document model. Each lookup turns an
 * enum key into its integer as a decimal string, so keys must be stored that way.
 * ImportModelFromJSON follows a fixed order. It loads caches first, then document-level data. Next
 * it creates empty piece tables for all sub-documents so content can refer to any of them by id,
 * then fills piece-table content and section properties found by start position. Last, it sets the
 * real types of headers and footers, which are created as Odd.
 */
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class JSONImportHelper {
		#region enum reader and primitives reader
		/// <summary>
		/// Unboxes to int, so the argument must be a boxed int or an enum whose underlying type is
		/// int; anything else throws InvalidCastException. An enum member with value 3 becomes the
		/// key "3".
		/// </summary>
		public static string StringKey(object enumValue) {
			return ((int)enumValue).ToString();
		}
		/// <summary>
		/// A missing key yields null, which is returned as is for reference types but makes the
		/// cast throw for value types. The cast unboxes, so the stored value must be exactly of
		/// type T, or of an enum's underlying type.
		/// </summary>
		public static T HtValue<T>(System.Collections.Hashtable ht, object enumValue) {
			return (T)ht[StringKey(enumValue)];
		}
		public static double HtDouble(System.Collections.Hashtable ht, object enumValue) {
			return System.Convert.ToDouble(ht[StringKey(enumValue)]);
		}
		/// <summary>
		/// Expects a boxed int: 0 reads as false, and any other value, such as 1 or -1, reads as
		/// true.
		/// </summary>
		public static bool HtBool(System.Collections.Hashtable ht, object enumValue) {
			return ((int)ht[StringKey(enumValue)])==0?false:true;
		}
		/// <summary>
		/// A null or empty string gives null rather than an empty array. Anything else must be
		/// valid Base64, or FromBase64String throws FormatException.
		/// </summary>
		public static byte[] HtBytes(System.Collections.Hashtable ht, object enumValue) {
			string str = (string)ht[StringKey(enumValue)];
			return !string.IsNullOrEmpty(str) ? System.Convert.FromBase64String((string)ht[StringKey(enumValue)]) : null;
		}
		/// <summary>
		/// A missing value gives an empty string. Otherwise isRestore decides whether the text goes
		/// through ExportHelper.RestoreTextFromRequest or is returned unchanged.
		/// </summary>
		public static string HtString(System.Collections.Hashtable ht, object enumValue, bool isRestore) {
			var base64String = (string)ht[StringKey(enumValue)];
			if(base64String == null) return string.Empty;
			return isRestore ? ExportHelper.RestoreTextFromRequest(base64String) : base64String;
		}
		#endregion enum reader
		/// <summary>
		/// A null string leaves the model untouched. Document, Caches, and the SubDocuments table
		/// inside Caches are required, and Guard rejects each one when absent.
		/// </summary>
		public static void ImportModelFromJSON(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, string jsonAsString, WebCaches webCaches) {
			if (jsonAsString == null) return;
			System.Collections.Hashtable json = DevExpress.Web.Internal.HtmlConvertor.FromJSON<System.Collections.Hashtable>(jsonAsString);
			System.Collections.Hashtable jsonDocumentModel = HtValue<System.Collections.Hashtable>(json, JSONInitSessionProperty.Document);
			DevExpress.Utils.Guard.ArgumentNotNull(jsonDocumentModel, "jsonDocumentModel");
			System.Collections.Hashtable jsonCaches = HtValue<System.Collections.Hashtable>(json, JSONInitSessionProperty.Caches);
			DevExpress.Utils.Guard.ArgumentNotNull(jsonCaches, "jsonCaches");
			System.Collections.Hashtable jsonPiecetables = HtValue<System.Collections.Hashtable>(jsonCaches, JSONCachesDataProperty.SubDocuments);
			DevExpress.Utils.Guard.ArgumentNotNull(jsonPiecetables, "jsonPiecetables");
			// Caches are loaded before the model and piece-table readers run, since both of them
			// take webCaches.
			webCaches.FromHashtable(jsonCaches, webCaches, documentModel);
			DocumentModelExporter.ImportFromHashtable(documentModel, jsonDocumentModel, webCaches);
			// Sections go along with the piece tables because section properties are applied only
			// after all content exists.
			ImportPiecetables(documentModel, jsonPiecetables, HtValue<System.Collections.ArrayList>(jsonDocumentModel, JSONDocumentModelProperty.Sections), webCaches);
			ImportHeaderFooter(documentModel, documentModel.Headers, HtValue<System.Collections.ArrayList>(jsonDocumentModel, JSONDocumentModelProperty.Headers));
			ImportHeaderFooter(documentModel, documentModel.Footers, HtValue<System.Collections.ArrayList>(jsonDocumentModel, JSONDocumentModelProperty.Footers));
		}
		/// <summary>
		/// Matches each JSON entry to an existing header or footer by comparing SubDocumentId with
		/// PieceTable.Id, then overrides its type. An id with no match makes Guard throw.
		/// </summary>
		private static void ImportHeaderFooter<T, U>(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, DevExpress.XtraRichEdit.Model.HeaderFooterCollectionBase<T, U> collection, System.Collections.ArrayList jsonHeaders) where T : DevExpress.XtraRichEdit.Model.SectionHeaderFooterBase where U : struct,DevExpress.Utils.IConvertToInt<U> {
			foreach (System.Collections.Hashtable jsonHeader in jsonHeaders) {
				DevExpress.XtraRichEdit.Model.HeaderFooterType type = HtValue<DevExpress.XtraRichEdit.Model.HeaderFooterType>(jsonHeader, JSONHeaderFooterInfoProperty.Type);
				int id = HtValue<int>(jsonHeader, JSONHeaderFooterInfoProperty.SubDocumentId);
				T headerFooterObj = collection.Find(x => x.PieceTable.Id == id);
				DevExpress.Utils.Guard.ArgumentNotNull(headerFooterObj, "piece table for header/footer");
				headerFooterObj.OverrideType(type);
			}
		}
		static void ImportPiecetables(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, System.Collections.Hashtable jsonPieceTables, System.Collections.ArrayList jsonSections, WebCaches webCaches) {
			// All piece tables are created before any content is read, so PieceTableExporter can
			// resolve references to another sub-document through pieceTableById whatever the JSON
			// order.
			System.Collections.Generic.Dictionary<int, DevExpress.XtraRichEdit.Model.PieceTable> pieceTableById = AddEmptyPieceTables(documentModel, jsonPieceTables);
			foreach (System.Collections.DictionaryEntry jsonPieceTable in jsonPieceTables) {
				System.Collections.Hashtable jsonInfo = HtValue<System.Collections.Hashtable>((System.Collections.Hashtable)jsonPieceTable.Value, JSONPieceTableInfo.Info);
				// JSON keys are decimal strings, converted here to the int keys that
				// AddEmptyPieceTables used.
				DevExpress.XtraRichEdit.Model.PieceTable pieceTable = pieceTableById[System.Convert.ToInt32(jsonPieceTable.Key)];
				PieceTableExporter.FromHashtable(documentModel, pieceTable, jsonInfo, webCaches, jsonSections, pieceTableById);
			}
			// Each section gets the properties of the model section whose range contains its start
			// position; a JSON section starting at 120 updates the section that covers position
			// 120.
			foreach (System.Collections.Hashtable jsonSection in jsonSections) {
				int startPos = HtValue<int>(jsonSection, JSONSection.StartPos);
				DevExpress.XtraRichEdit.Model.SectionIndex index = documentModel.FindSectionIndex(new DevExpress.XtraRichEdit.Model.DocumentLogPosition(startPos));
				DevExpress.XtraRichEdit.Model.Section section = documentModel.Sections[index];
				ApplySectionProperties(section, jsonSection);
			}
		}
		static void ApplySectionProperties(DevExpress.XtraRichEdit.Model.Section section, System.Collections.Hashtable jsonSection) {
			SectionPropertiesExporter.FromHashtable(HtValue<System.Collections.Hashtable>(jsonSection, JSONSection.Properties), section);
			SetHeaderFooterObjectsIndex(HtValue<System.Collections.Hashtable>(jsonSection, JSONSection.Headers), section.Headers, ind => new DevExpress.XtraRichEdit.Model.HeaderIndex(ind));
			SetHeaderFooterObjectsIndex(HtValue<System.Collections.Hashtable>(jsonSection, JSONSection.Footers), section.Footers, ind => new DevExpress.XtraRichEdit.Model.FooterIndex(ind));
		}
		/// <summary>
		/// Keys are HeaderFooterType values as decimal strings, and values are boxed int indexes
		/// into the document's header or footer collection. An entry "1" → 0 sets the type with
		/// value 1 to index 0, wrapped by createIndex.
		/// </summary>
		static void SetHeaderFooterObjectsIndex<TObject, TIndex>(System.Collections.Hashtable jsonObjects, DevExpress.XtraRichEdit.Model.SectionHeadersFooters<TObject, TIndex> collection, DevExpress.Utils.Function<TIndex, int> createIndex) where TObject : DevExpress.XtraRichEdit.Model.SectionHeaderFooterBase where TIndex : struct, DevExpress.Utils.IConvertToInt<TIndex> {
			foreach (System.Collections.DictionaryEntry entry in jsonObjects) {
				collection.SetObjectIndex((DevExpress.XtraRichEdit.Model.HeaderFooterType)System.Convert.ToInt32(entry.Key), createIndex.Invoke((int)entry.Value));
			}
		}
		/// <summary>
		/// Looks entries up by loop index, so the sub-document keys must be exactly "0" to Count-1.
		/// The main sub-document reuses the model's main piece table. Headers and footers are added
		/// to the model's collections with type Odd until ImportHeaderFooter sets the real type.
		/// Text boxes get a new content piece table, and any other type stores null under its id.
		/// </summary>
		static System.Collections.Generic.Dictionary<int, DevExpress.XtraRichEdit.Model.PieceTable> AddEmptyPieceTables(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, System.Collections.Hashtable jsonPieceTables) {
			System.Collections.Generic.Dictionary<int, DevExpress.XtraRichEdit.Model.PieceTable> pieceTableById = new System.Collections.Generic.Dictionary<int, DevExpress.XtraRichEdit.Model.PieceTable>();
			for (int i = 0; i < jsonPieceTables.Count; i++) {
				System.Collections.Hashtable jsonPieceTable = HtValue<System.Collections.Hashtable>(jsonPieceTables, i);
				SubDocumentInfoType jsonSubDocumentObjectType = HtValue<SubDocumentInfoType>(jsonPieceTable, JSONPieceTableInfo.Type);
				DevExpress.XtraRichEdit.Model.PieceTable pieceTable = null;
				switch(jsonSubDocumentObjectType) {
					case SubDocumentInfoType.Main: pieceTable = documentModel.MainPieceTable; break;
					case SubDocumentInfoType.Header: {
							DevExpress.XtraRichEdit.Model.SectionHeader newHeader = new DevExpress.XtraRichEdit.Model.SectionHeader(documentModel, DevExpress.XtraRichEdit.Model.HeaderFooterType.Odd);
							pieceTable = newHeader.PieceTable;
							documentModel.Headers.Add(newHeader);
							break;
						}
					case SubDocumentInfoType.Footer: {
							DevExpress.XtraRichEdit.Model.SectionFooter newFooter = new DevExpress.XtraRichEdit.Model.SectionFooter(documentModel, DevExpress.XtraRichEdit.Model.HeaderFooterType.Odd);
							pieceTable = newFooter.PieceTable;
							documentModel.Footers.Add(newFooter);
							break;
						}
					case SubDocumentInfoType.TextBox: {
							DevExpress.XtraRichEdit.Model.TextBoxContentType newTextBox = new DevExpress.XtraRichEdit.Model.TextBoxContentType(documentModel);
							pieceTable = newTextBox.PieceTable;
							break;
						}
					default: break;
				}
				pieceTableById[i] = pieceTable;
			}
			return pieceTableById;
		}
	}
}
