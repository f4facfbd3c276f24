// Stand-in for DevExpress.Web.Internal.CommonUtils: checks of property values.
using System;
namespace DevExpress.Web.Internal {
	public static class CommonUtils {
		public static void CheckNegativeValue(int value, string name) {
			if (value < 0) throw new ArgumentOutOfRangeException(name, value, name + " cannot be negative.");
		}
		public static void CheckNegativeOrZeroValue(int value, string name) {
			if (value <= 0) throw new ArgumentOutOfRangeException(name, value, name + " must be greater than zero.");
		}
	}
}
