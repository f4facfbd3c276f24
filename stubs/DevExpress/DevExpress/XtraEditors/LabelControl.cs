// Stand-in for DevExpress.XtraEditors.LabelControl: a text label that sizes itself to its text, or grows only in height.
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class LabelControl : Label {
		LabelAutoSizeMode autoSizeMode;
		public LabelControl() { AutoSize = true; }
		public LabelAutoSizeMode AutoSizeMode {
			get { return autoSizeMode; }
			set {
				autoSizeMode = value;
				AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
			}
		}
	}
}
