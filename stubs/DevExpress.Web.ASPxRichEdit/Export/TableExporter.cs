// Stand-in for the web rich edit's TableExporter: a table as a hashtable (place, nesting, style, and each row's and cell's properties by number), and back.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class TableExporter {
		public static Hashtable ToHashtable(Table table, TableRowPropertiesCache rowPropertiesCache, TableCellPropertiesCache cellPropertiesCache) {
			ArrayList rows = new ArrayList();
			foreach (TableRow row in table.Rows)
				rows.Add(new Hashtable { { "properties", rowPropertiesCache.GetIndex(row.Properties) }, { "cells", ExportHelper.ToArrayList(row.Cells, cell => cellPropertiesCache.GetIndex(cell.Properties)) } });
			return new Hashtable { { "start", table.StartLogPosition.ToInt() }, { "nestedLevel", table.NestedLevel }, { "style", table.StyleIndex }, { "rows", rows } };
		}
		public static void FromHashtable(Hashtable ht, PieceTable pieceTable, WebCaches webCaches) {
			ArrayList rows = (ArrayList)ht["rows"];
			int cellCount = rows.Count > 0 ? ((ArrayList)((Hashtable)rows[0])["cells"]).Count : 0;
			Table table = pieceTable.InsertTable(new DocumentLogPosition(Convert.ToInt32(ht["start"])), rows.Count, cellCount);
			table.NestedLevel = Convert.ToInt32(ht["nestedLevel"]);
			table.StyleIndex = Convert.ToInt32(ht["style"]);
		}
	}
}
