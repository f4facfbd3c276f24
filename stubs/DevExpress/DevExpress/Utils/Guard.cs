// Stand-in for DevExpress.Utils.Guard: argument checks.
using System;
namespace DevExpress.Utils {
	public static class Guard {
		public static void ArgumentNotNull(object value, string name) {
			if (value == null) throw new ArgumentNullException(name);
		}
	}
}
