// Stand-in for the rich-edit model's BorderBase: a border line: width (twips), style and colour.
using System.Drawing;
namespace DevExpress.XtraRichEdit.Model {
	public class BorderBase {
		public int Width { get; set; }
		public int Style { get; set; }
		public Color Color { get; set; }
		public void CopyFrom(BorderBase source) { Width = source.Width; Style = source.Style; Color = source.Color; }
	}
}
