// Stand-in for DevExpress.Utils.AppearanceObject: the font and colours an element is drawn with, and which of them are in use.
using System.Drawing;
namespace DevExpress.Utils {
	public class AppearanceObject {
		public AppearanceObject() { Options = new AppearanceOptions(); }
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
		public Color ForeColor2 { get; set; }
		public AppearanceOptions Options { get; private set; }
	}
}
