// Stand-in for DevExpress.Utils.DefaultBoolean: true, false or the default.
namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False, Default }
}
