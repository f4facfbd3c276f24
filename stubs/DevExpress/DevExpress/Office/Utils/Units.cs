// Stand-in for DevExpress.Office.Utils.Units: unit conversions.
namespace DevExpress.Office.Utils {
	public static class Units {
		public static float PointsToPixelsF(float points, float dpi) { return points * dpi / 72f; }
	}
}
