/*
 * Converts abstract numbering lists and numbering lists between the document model and JSON-ready
 * hashtables. Export writes each list's levels in order into an array. Import builds a new list
 * for each JSON entry, restores its id, fills its levels by position and appends the list to the
 * model's collection. A numbering list is tied to its abstract list only by the index stored under
 * AlIndex.
 */
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class AbstractNumberingListExporter {
		/// <summary>
		/// Writes the deleted flag, the id and the level array. The order of the array is the level
		/// position used on import.
		/// </summary>
		public static System.Collections.Hashtable ToHashtable(DevExpress.XtraRichEdit.Model.AbstractNumberingList abstractNumberingList, WebCaches webCaches) {
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			ExportHelper.HtBool(ht, JSONAbstractNumberingListProperty.Deleted, abstractNumberingList.Deleted);
			ExportHelper.HtAdd(ht, JSONAbstractNumberingListProperty.Id, abstractNumberingList.Id);
			ExportHelper.HtAdd(ht, JSONAbstractNumberingListProperty.Levels, getLevels(abstractNumberingList, webCaches));
			return ht;
		}
		static System.Collections.ArrayList getLevels(DevExpress.XtraRichEdit.Model.AbstractNumberingList abstractNumberingList, WebCaches webCaches) {
			System.Collections.ArrayList jsonArray = new System.Collections.ArrayList();
			DevExpress.XtraRichEdit.Model.ListLevelCollection levels = abstractNumberingList.Levels;
			int count = levels.Count;
			for (int i = 0; i < count; i++) {
				jsonArray.Add(NumberingListLevelExporter.ToHashtable(levels[i], webCaches));
			}
			return jsonArray;
		}
		/// <summary>
		/// Each JSON entry becomes a new list, appended to AbstractNumberingLists in JSON order;
		/// its id is restored separately with SetId.
		/// </summary>
		public static void FromHashtable(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, System.Collections.ArrayList jsonAbstractNumberingLists, WebCaches webCaches) {
			foreach (System.Collections.Hashtable jsonAbstractNumberingList in jsonAbstractNumberingLists) {
				int id = JSONImportHelper.HtValue<int>(jsonAbstractNumberingList, JSONAbstractNumberingListProperty.Id);
				System.Collections.ArrayList jsonLevels = JSONImportHelper.HtValue<System.Collections.ArrayList>(jsonAbstractNumberingList, JSONAbstractNumberingListProperty.Levels);
				DevExpress.XtraRichEdit.Model.AbstractNumberingList numberingList = new DevExpress.XtraRichEdit.Model.AbstractNumberingList(documentModel);
				numberingList.SetId(id);
				int levelIndex = 0;
				foreach (System.Collections.Hashtable jsonLevel in jsonLevels) {
					DevExpress.XtraRichEdit.Model.ListLevel level = null;
					// Levels the new list already holds are reused in order and the rest are
					// appended. With 2 existing levels and 3 JSON levels, positions 0 and 1 are
					// refilled and a third level is added.
					if(numberingList.Levels.Count >= levelIndex + 1) {
						level = numberingList.Levels[levelIndex];
					} else {
						level = new DevExpress.XtraRichEdit.Model.ListLevel(documentModel);
						numberingList.Levels.Add(level);
					}
					NumberingListLevelExporter.FromHashtable(documentModel, level, jsonLevel, webCaches);
					levelIndex++;
				}
				documentModel.AbstractNumberingLists.Add(numberingList);
			}
		}
	}
	public static class NumberingListExporter {
		#region ToHashtable
		/// <summary>
		/// AlIndex stores the abstract list index as a plain int, which import wraps back into an
		/// AbstractNumberingListIndex.
		/// </summary>
		public static System.Collections.Hashtable ToHashtable(DevExpress.XtraRichEdit.Model.NumberingList numberingList, WebCaches webCaches) {
			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			ExportHelper.HtAdd(ht, JSONNumberingListProperty.Id, numberingList.Id);
			ExportHelper.HtAdd(ht, JSONNumberingListProperty.AlIndex, numberingList.AbstractNumberingListIndex.ToInt());
			ExportHelper.HtAdd(ht, JSONNumberingListProperty.Levels, getLevels(numberingList, webCaches));
			return ht;
		}
		/// <summary>
		/// Override levels go through the override exporter. Every other level is cast to
		/// NumberingListReferenceLevel, and the cast throws InvalidCastException if the level is
		/// some other type.
		/// </summary>
		static System.Collections.ArrayList getLevels(DevExpress.XtraRichEdit.Model.NumberingList numberingList, WebCaches webCaches) {
			System.Collections.ArrayList jsonArray = new System.Collections.ArrayList();
			DevExpress.XtraRichEdit.Model.IOverrideListLevelCollection levels = numberingList.Levels;
			int count = levels.Count;
			for (int i = 0; i < count; i++) {
				DevExpress.XtraRichEdit.Model.IOverrideListLevel level = levels[i];
				DevExpress.XtraRichEdit.Model.OverrideListLevel overrideListLevel = level as DevExpress.XtraRichEdit.Model.OverrideListLevel;
				if(overrideListLevel != null) {
					jsonArray.Add(NumberingOverrideListLevelExporter.ToHashtable(overrideListLevel, webCaches));
				} else {
					jsonArray.Add(NumberingListReferenceLevelExporter.ToHashtable((DevExpress.XtraRichEdit.Model.NumberingListReferenceLevel)level));
				}
			}
			return jsonArray;
		}
		#endregion
		#region FromHashtable
		#region static FromHashtable - M
		/// <summary>
		/// Each JSON entry becomes a new list bound to the abstract list at AlIndex. The list gets
		/// its id back through SetId and is appended to the model's NumberingLists.
		/// </summary>
		public static void FromHashtable(DevExpress.XtraRichEdit.Model.DocumentModel documentModel, System.Collections.ArrayList jsonNumberingLists, WebCaches webCaches) {
			foreach (System.Collections.Hashtable jsonNumberingList in jsonNumberingLists) {
				int id = JSONImportHelper.HtValue<int>(jsonNumberingList, JSONNumberingListProperty.Id);
				int alIndex = JSONImportHelper.HtValue<int>(jsonNumberingList, JSONNumberingListProperty.AlIndex);
				System.Collections.ArrayList jsonLevels = JSONImportHelper.HtValue<System.Collections.ArrayList>(jsonNumberingList, JSONNumberingListProperty.Levels);
				DevExpress.XtraRichEdit.Model.NumberingList numberingList = new DevExpress.XtraRichEdit.Model.NumberingList(documentModel, new DevExpress.XtraRichEdit.Model.AbstractNumberingListIndex(alIndex));
				numberingList.SetId(id);
				int levelIndex = 0;
				foreach (System.Collections.Hashtable jsonLevel in jsonLevels) {
					DevExpress.XtraRichEdit.Model.NumberingListReferenceLevel level = null;
					// Existing levels are reused by position and must be reference levels for the
					// cast. Missing levels are created as reference levels, using the level number
					// stored in the JSON level's Level entry rather than the loop position.
					if(numberingList.Levels.Count >= levelIndex + 1) {
						level = (DevExpress.XtraRichEdit.Model.NumberingListReferenceLevel)numberingList.Levels[levelIndex];
					} else {
						int numberingListLevelIndex = JSONImportHelper.HtValue<int>(jsonLevel, JSONNumberingOverrideListLevelProperty.Level);
						level = new DevExpress.XtraRichEdit.Model.NumberingListReferenceLevel(numberingList, numberingListLevelIndex);
						numberingList.Levels.Add(level);
					}
					NumberingListReferenceLevelExporter.FromHashtable(level, jsonLevel);
					levelIndex++;
				}
				documentModel.NumberingLists.Add(numberingList);
			}
		}
		#endregion
		#endregion
	}
}
