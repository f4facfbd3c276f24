// Stand-in for DevExpress.XtraEditors.GroupControl: a captioned frame around other controls.
using System.ComponentModel;
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class GroupControl : GroupBox, ISupportInitialize {
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}
