// Stand-in for DevExpress.XtraEditors.HyperlinkLabelControl: a label drawn as a link, clicked like one.
using System.Drawing;
namespace DevExpress.XtraEditors {
	public class HyperlinkLabelControl : LabelControl {
		public HyperlinkLabelControl() {
			ForeColor = Color.Blue;
			Font = new Font(Font, FontStyle.Underline);
		}
	}
}
