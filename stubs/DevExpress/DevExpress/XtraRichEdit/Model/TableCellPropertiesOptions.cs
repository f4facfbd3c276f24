// Stand-in for the rich-edit model's TableCellPropertiesOptions: which cell properties are set.
using System;
namespace DevExpress.XtraRichEdit.Model {
	public static class TableCellPropertiesOptions {
		[Flags]
		public enum Mask { UseNone = 0, UseLeftBorder = 1, UseRightBorder = 2, UseTopBorder = 4, UseBottomBorder = 8, UseBackgroundColor = 16, UsePreferredWidth = 32 }
	}
}
