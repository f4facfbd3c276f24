// Stand-in for DevExpress.Web.ASPxButton: a submit button whose Click runs on the server; a client-side Click handler
// runs first (ClientSideEvents.Click; it may stop the postback with e.processOnServer = false).
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxButton : Button {
		public ButtonClientSideEvents ClientSideEvents { get; } = new ButtonClientSideEvents();
		public string ClientInstanceName { get; set; }
		protected override void OnPreRender(System.EventArgs e) {
			if (!string.IsNullOrEmpty(ClientSideEvents.Click))
				OnClientClick = "var e = { processOnServer: true }; (" + ClientSideEvents.Click + ")(this, e); if (!e.processOnServer) return false;";
			base.OnPreRender(e);
		}
	}
}
