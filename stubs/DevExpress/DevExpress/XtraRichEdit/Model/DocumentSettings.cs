// Stand-in for the rich-edit model's DocumentSettings: the document-wide settings: tab width, odd/even pages, background.
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentSettings {
		public int DefaultTabWidth { get; set; } = 720;
		public bool DifferentOddAndEvenPages { get; set; }
		public bool DisplayBackgroundShape { get; set; }
		public Color PageBackColor { get; set; }
	}
}
