// Stand-in for the rich-edit model's TableCellProperties: a cell's borders, shading and width, with the mask of those that are set.
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class TableCellProperties {
		public TableCellProperties() { Borders = new TableCellBorders(); }
		public TableCellPropertiesOptions.Mask Mask { get; set; }
		public TableCellBorders Borders { get; private set; }
		public Color BackgroundColor { get; set; }
		public int PreferredWidth { get; set; }
		public void CopyFrom(TableCellProperties source) {
			Mask = source.Mask;
			Borders.CopyFrom(source.Borders);
			BackgroundColor = source.BackgroundColor;
			PreferredWidth = source.PreferredWidth;
		}
	}
}
