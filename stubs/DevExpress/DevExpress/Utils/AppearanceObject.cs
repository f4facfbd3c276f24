// Stand-in for DevExpress.Utils.AppearanceObject: the font and colours an element is drawn with, and which of them are in use.
using System.Drawing;
namespace DevExpress.Utils {
	public class AppearanceObject {
		public AppearanceObject() { Options = new AppearanceOptions(); }
		public Font Font { get; set; }
		/// <summary>Style flags added to the font it inherits.</summary>
		public FontStyle FontStyleDelta { get; set; }
		public Color ForeColor { get; set; }
		public Color ForeColor2 { get; set; }
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public TextOptions TextOptions { get; } = new TextOptions();
		public AppearanceOptions Options { get; private set; }
	}
}
