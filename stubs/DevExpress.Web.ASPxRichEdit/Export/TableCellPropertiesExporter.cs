// Stand-in for the web rich edit's TableCellPropertiesExporter: a cell's width, shading and borders as a hashtable, and back.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public class TableCellPropertiesExporter {
		readonly TableCellProperties properties;
		public TableCellPropertiesExporter(TableCellProperties properties) { this.properties = properties; }
		public Hashtable ToHashtable() {
			TableCellBorders b = properties.Borders;
			return new Hashtable {
				{ "mask", (int)properties.Mask }, { "width", properties.PreferredWidth }, { "backColor", properties.BackgroundColor.ToArgb() },
				{ "borders", new ArrayList { Border(b.LeftBorder), Border(b.RightBorder), Border(b.TopBorder), Border(b.BottomBorder) } } };
		}
		static Hashtable Border(BorderBase border) { return new Hashtable { { "width", border.Width }, { "style", border.Style }, { "color", border.Color.ToArgb() } }; }
		public static void FromHashtable(Hashtable ht, TableCellProperties properties) {
			if (ht == null) return;
			properties.Mask = (TableCellPropertiesOptions.Mask)Convert.ToInt32(ht["mask"]);
			properties.PreferredWidth = Convert.ToInt32(ht["width"]);
			properties.BackgroundColor = Color.FromArgb(Convert.ToInt32(ht["backColor"]));
			ArrayList borders = ht["borders"] as ArrayList;
			if (borders == null) return;
			BorderBase[] targets = { properties.Borders.LeftBorder, properties.Borders.RightBorder, properties.Borders.TopBorder, properties.Borders.BottomBorder };
			for (int i = 0; i < targets.Length && i < borders.Count; i++) {
				Hashtable border = (Hashtable)borders[i];
				targets[i].Width = Convert.ToInt32(border["width"]);
				targets[i].Style = Convert.ToInt32(border["style"]);
				targets[i].Color = Color.FromArgb(Convert.ToInt32(border["color"]));
			}
		}
	}
}
