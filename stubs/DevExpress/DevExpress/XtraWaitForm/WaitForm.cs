// Stand-in for DevExpress.XtraWaitForm.WaitForm: the base of a "please wait" form: a caption and a description.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
namespace DevExpress.XtraWaitForm {
	public class WaitForm : XtraForm {
		public WaitForm() {
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
		}
		public virtual void SetCaption(string caption) { }
		public virtual void SetDescription(string description) { }
		public virtual void ProcessCommand(Enum cmd, object arg) { }
	}
}
