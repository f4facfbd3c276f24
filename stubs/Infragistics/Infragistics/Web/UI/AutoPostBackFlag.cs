// Stand-in for Infragistics.Web.UI.AutoPostBackFlag: whether a client event posts the page back.
namespace Infragistics.Web.UI {
	public enum AutoPostBackFlag { Off, On, Async }
}
