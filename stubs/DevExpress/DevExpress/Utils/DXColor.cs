// Stand-in for DevExpress.Utils.DXColor: colour tests.
using System.Drawing;
namespace DevExpress.Utils {
	public static class DXColor {
		public static bool IsTransparentOrEmpty(Color color) { return color.IsEmpty || color.A == 0; }
	}
}
