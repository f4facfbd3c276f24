// Stand-in for DevExpress.XtraEditors.XtraUserControl: the base of user controls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class XtraUserControl : UserControl {
	}
}
