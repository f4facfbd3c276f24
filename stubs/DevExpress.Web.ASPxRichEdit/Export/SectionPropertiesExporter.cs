// Stand-in for the web rich edit's SectionPropertiesExporter: applies a client's page set-up to a section.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class SectionPropertiesExporter {
		public static void FromHashtable(Hashtable ht, Section section) {
			if (ht == null) return;
			section.PageWidth = Convert.ToInt32(ht["pageWidth"]);
			section.PageHeight = Convert.ToInt32(ht["pageHeight"]);
			section.Margin = Convert.ToInt32(ht["margin"]);
			section.Landscape = Convert.ToBoolean(ht["landscape"]);
		}
	}
}
