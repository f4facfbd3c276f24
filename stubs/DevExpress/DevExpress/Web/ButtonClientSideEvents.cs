// Stand-in for DevExpress.Web.ButtonClientSideEvents: a button's client-side Click handler.
namespace DevExpress.Web {
	public class ButtonClientSideEvents : ClientSideEvents {
		public string Click { get { return GetEventHandler("Click"); } set { SetEventHandler("Click", value); } }
	}
}
