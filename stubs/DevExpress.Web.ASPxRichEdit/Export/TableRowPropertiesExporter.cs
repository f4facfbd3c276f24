// Stand-in for the web rich edit's TableRowPropertiesExporter: a row's height and header mark as a hashtable, and back.
using System;
using System.Collections;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class TableRowPropertiesExporter {
		readonly TableRowProperties properties;
		public TableRowPropertiesExporter(TableRowProperties properties) { this.properties = properties; }
		public Hashtable ToHashtable() { return new Hashtable { { "height", properties.Height }, { "header", properties.Header } }; }
		public static void FromHashtable(Hashtable ht, TableRowProperties properties) {
			if (ht == null) return;
			properties.Height = Convert.ToInt32(ht["height"]);
			properties.Header = Convert.ToBoolean(ht["header"]);
		}
	}
}
