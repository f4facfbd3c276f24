// Stand-in for the web rich edit's NumberingOverrideListLevelExporter: a list level with its own formatting as a hashtable.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class NumberingOverrideListLevelExporter {
		public static Hashtable ToHashtable(OverrideListLevel level, WebCaches webCaches) {
			Hashtable ht = NumberingListLevelExporter.ToHashtable(level, webCaches);
			ht["override"] = true;
			return ht;
		}
	}
}
