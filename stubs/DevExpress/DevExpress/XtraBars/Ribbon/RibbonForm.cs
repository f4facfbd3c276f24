// Stand-in for DevExpress.XtraBars.Ribbon.RibbonForm: a form whose top is a ribbon.
using System.Windows.Forms;
namespace DevExpress.XtraBars.Ribbon {
	public class RibbonForm : DevExpress.XtraEditors.XtraForm {
		public RibbonControl Ribbon { get; set; }
	}
}
