// Stand-in for the web rich edit's TablePropertiesExporter: a table's width, indent and spacing as a hashtable, and back.
using System;
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class TablePropertiesExporter {
		public static Hashtable ToHashtable(TableProperties properties) {
			return new Hashtable { { "width", properties.PreferredWidth }, { "indent", properties.TableIndent }, { "cellSpacing", properties.CellSpacing } };
		}
		public static void FromHashtable(Hashtable ht, TableProperties properties) {
			if (ht == null) return;
			properties.PreferredWidth = Convert.ToInt32(ht["width"]);
			properties.TableIndent = Convert.ToInt32(ht["indent"]);
			properties.CellSpacing = Convert.ToInt32(ht["cellSpacing"]);
		}
	}
}
