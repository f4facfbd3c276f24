// Stand-in for DevExpress.Web.SpinEditNumberType: whether a spin editor takes whole or decimal numbers.
namespace DevExpress.Web {
	public enum SpinEditNumberType { Float, Integer }
}
