// Stand-in for DevExpress.Utils.FormatType: the kind of value a format applies to.
namespace DevExpress.Utils {
	public enum FormatType { None, Numeric, DateTime, Custom }
}
