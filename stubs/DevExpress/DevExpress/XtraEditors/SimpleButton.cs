// Stand-in for DevExpress.XtraEditors.SimpleButton: a push button.
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class SimpleButton : Button {
	}
}
