// Stand-in for the web rich edit's ListLevelPropertiesExporter: a list level's start, number format and display text as a hashtable, and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class ListLevelPropertiesExporter {
		public static Hashtable ToHashtable(ListLevelProperties properties) {
			return new Hashtable { { "start", properties.Start }, { "format", properties.Format }, { "displayFormat", properties.DisplayFormatString } };
		}
		public static void FromHashtable(Hashtable ht, ListLevelProperties properties) {
			if (ht == null) return;
			properties.Start = Convert.ToInt32(ht["start"]);
			properties.Format = Convert.ToInt32(ht["format"]);
			properties.DisplayFormatString = (string)ht["displayFormat"];
		}
	}
}
