// Stand-in for DevExpress.Web.ASPxGridViewCustomCallbackEventArgs: the text the page's script sent with a grid callback.
using System;
namespace DevExpress.Web {
	public class ASPxGridViewCustomCallbackEventArgs : EventArgs {
		public ASPxGridViewCustomCallbackEventArgs(string parameters) { Parameters = parameters; }
		public string Parameters { get; private set; }
	}
	public delegate void ASPxGridViewCustomCallbackEventHandler(object sender, ASPxGridViewCustomCallbackEventArgs e);
}
