// Stand-in for DevExpress.Web.ASPxListBox: a list editor that can also be refreshed by a client callback (Callback).
using System.IO;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxListBox : ASPxListEdit, ICallbackEventHandler {
		public event CallbackEventHandlerBase Callback;
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) { Callback?.Invoke(this, new CallbackEventArgsBase(eventArgument)); }
		/// <summary>Answers the list as it now renders.</summary>
		string ICallbackEventHandler.GetCallbackResult() {
			var text = new StringWriter();
			Render(new HtmlTextWriter(text));
			return text.ToString();
		}
	}
}
