// Stand-in for DevExpress.XtraRichEdit.RangePermissionOptions: how editable ranges are shown.
using System.Drawing;
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class RangePermissionOptions : BaseOptions {
		protected readonly Color defaultHighlightBracketsColor = Color.FromArgb(0xA4, 0xA0, 0xA0);
		protected readonly Color defaultHighlightColor = Color.FromArgb(0xFE, 0xFE, 0xD5);
		public RangePermissionOptions() { BracketsColor = GetColor(); HighlightBracketsColor = defaultHighlightBracketsColor; HighlightColor = defaultHighlightColor; }
		protected Color GetColor() { return Color.Gray; }
		public virtual Color BracketsColor { get; set; }
		public virtual RichEditRangePermissionVisibility Visibility { get; set; }
		public virtual Color HighlightBracketsColor { get; set; }
		public virtual Color HighlightColor { get; set; }
	}
}
