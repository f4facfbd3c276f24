// Stand-in for the web rich edit's NumberingListReferenceLevelExporter: a list level that uses its template's level, as a hashtable (level, start override), and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class NumberingListReferenceLevelExporter {
		public static Hashtable ToHashtable(NumberingListReferenceLevel level) {
			Hashtable ht = new Hashtable();
			ExportHelper.HtAdd(ht, JSONNumberingOverrideListLevelProperty.Level, level.Level);
			ExportHelper.HtBool(ht, JSONNumberingOverrideListLevelProperty.OverrideStart, level.OverrideStart);
			ExportHelper.HtAdd(ht, JSONNumberingOverrideListLevelProperty.NewStart, level.NewStart);
			return ht;
		}
		public static void FromHashtable(NumberingListReferenceLevel level, Hashtable ht) {
			level.SetOverrideStart(JSONImportHelper.HtBool(ht, JSONNumberingOverrideListLevelProperty.OverrideStart));
			level.NewStart = JSONImportHelper.HtValue<int>(ht, JSONNumberingOverrideListLevelProperty.NewStart);
		}
	}
}
