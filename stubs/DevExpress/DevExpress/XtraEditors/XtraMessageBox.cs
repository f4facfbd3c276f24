// Stand-in for DevExpress.XtraEditors.XtraMessageBox: a message box (the system's).
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public static class XtraMessageBox {
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
		public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, "", buttons, icon); }
	}
}
