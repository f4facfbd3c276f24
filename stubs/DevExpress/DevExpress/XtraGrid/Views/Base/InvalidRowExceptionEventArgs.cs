// Stand-in for DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs and its handler: a row's values were refused.
using System;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraGrid.Views.Base {
	public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
	public class InvalidRowExceptionEventArgs : EventArgs {
		public InvalidRowExceptionEventArgs(int rowHandle, string errorText) { RowHandle = rowHandle; ErrorText = errorText; }
		public int RowHandle { get; private set; }
		public string ErrorText { get; set; }
		public ExceptionMode ExceptionMode { get; set; }
	}
}
