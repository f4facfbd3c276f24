// Stand-in for DevExpress.Web.ClientSideEvents: the client-side script handlers of a control, by event (a handler is a
// script function taking the control and its event's arguments).
namespace DevExpress.Web {
	public class ClientSideEvents : CallbackClientSideEventsBase {
		public string Init { get { return GetEventHandler("Init"); } set { SetEventHandler("Init", value); } }
	}
}
