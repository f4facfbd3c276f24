// Stand-in for DevExpress.Web.CallbackEventArgsBase: the text a client callback sends to a control.
using System;
namespace DevExpress.Web {
	public class CallbackEventArgsBase : EventArgs {
		public CallbackEventArgsBase(string parameter) { Parameter = parameter; }
		public string Parameter { get; private set; }
	}
	public delegate void CallbackEventHandlerBase(object source, CallbackEventArgsBase e);
}
