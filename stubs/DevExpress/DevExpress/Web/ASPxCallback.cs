// Stand-in for DevExpress.Web.ASPxCallback: an ASP.NET client callback (__CALLBACKID = its UniqueID) that raises
// Callback with the client's text and answers its Result; the client calls <ClientInstanceName>.PerformCallback(text).
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxCallback : ASPxWebControl, ICallbackEventHandler {
		string result;
		public event CallbackEventHandler Callback;
		/// <summary>The name of its script object (else its ClientID).</summary>
		public string ClientInstanceName { get; set; }
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) {
			var e = new CallbackEventArgs(eventArgument);
			Callback?.Invoke(this, e);
			result = e.Result;
		}
		string ICallbackEventHandler.GetCallbackResult() { return result ?? ""; }
		protected override void Render(HtmlTextWriter writer) {
			string name = string.IsNullOrEmpty(ClientInstanceName) ? ClientID : ClientInstanceName;
			writer.Write("<script type=\"text/javascript\">var " + name + " = { PerformCallback: function (arg) { " +
				Page.ClientScript.GetCallbackEventReference(this, "arg", "function (r) { if (" + name + ".CallbackComplete) " + name + ".CallbackComplete(r); }", "null") + "; } };</script>");
		}
	}
}
