// Stand-in for DevExpress.XtraEditors.ProgressBarControl: a bar filled in proportion to its edit value (0 to Maximum), with the percentage as its title.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class ProgressBarControl : BaseEdit {
		public ProgressBarControl() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			Size = new Size(100, 18);
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
		public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
		public override object EditValue {
			get { return base.EditValue; }
			set { base.EditValue = value; Invalidate(); }
		}
		protected internal override void OnPropertiesChanged() { Invalidate(); }
		protected override void OnPaint(PaintEventArgs e) {
			decimal value;
			try { value = Convert.ToDecimal(EditValue ?? 0); } catch (Exception) { value = 0; }
			decimal ratio = Properties.Maximum > 0 ? Math.Max(0, Math.Min(1, value / Properties.Maximum)) : 0;
			Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
			e.Graphics.Clear(BackColor);
			int filled = (int)(bounds.Width * ratio);
			if (filled > 0) {
				Rectangle bar = new Rectangle(1, 1, filled, bounds.Height - 1);
				Color end = Properties.ProgressViewStyle == ProgressViewStyle.Solid ? Properties.StartColor : Properties.EndColor;
				using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, bounds.Width + 1, bounds.Height + 1), Properties.StartColor, end, LinearGradientMode.Horizontal))
					e.Graphics.FillRectangle(brush, bar);
			}
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
			if (Properties.ShowTitle)
				TextRenderer.DrawText(e.Graphics, ((int)(ratio * 100)) + "%", Font, bounds, Properties.Appearance.ForeColor.IsEmpty ? ForeColor : Properties.Appearance.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
