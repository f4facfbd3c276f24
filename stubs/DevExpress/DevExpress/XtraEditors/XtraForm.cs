// Stand-in for DevExpress.XtraEditors.XtraForm: the base of forms.
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class XtraForm : Form {
	}
}
