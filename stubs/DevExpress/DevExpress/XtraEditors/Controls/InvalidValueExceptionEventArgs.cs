// Stand-in for DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs and its handler: an entered value was
// refused; the handler says what happens next.
using System;
namespace DevExpress.XtraEditors.Controls {
	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
	public class InvalidValueExceptionEventArgs : EventArgs {
		public InvalidValueExceptionEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; private set; }
		public string ErrorText { get; set; }
		public ExceptionMode ExceptionMode { get; set; }
	}
}
