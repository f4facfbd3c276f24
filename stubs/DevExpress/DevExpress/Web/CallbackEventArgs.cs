// Stand-in for DevExpress.Web.CallbackEventArgs: a client callback's text and the result the handler sends back.
namespace DevExpress.Web {
	public class CallbackEventArgs : CallbackEventArgsBase {
		public CallbackEventArgs(string parameter) : base(parameter) { }
		public string Result { get; set; }
	}
	public delegate void CallbackEventHandler(object source, CallbackEventArgs e);
}
