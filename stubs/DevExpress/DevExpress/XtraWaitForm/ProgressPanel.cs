// Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a wait form's panel: a caption over a description.
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraWaitForm {
	public class ProgressPanel : Control {
		public string Caption { get; set; } = "";
		public string Description { get; set; } = "";
		protected override void OnPaint(PaintEventArgs e) {
			using (Font bold = new Font(Font, FontStyle.Bold)) TextRenderer.DrawText(e.Graphics, Caption, bold, new Point(4, 4), ForeColor);
			TextRenderer.DrawText(e.Graphics, Description, Font, new Point(4, 8 + Font.Height), ForeColor);
		}
	}
}
