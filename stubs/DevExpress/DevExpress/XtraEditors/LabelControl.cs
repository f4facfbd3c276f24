// Stand-in for DevExpress.XtraEditors.LabelControl: a text label that sizes itself to its text, or grows only in height.
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	public class LabelControl : Label {
		LabelAutoSizeMode autoSizeMode;
		public LabelControl() { Appearance = new DevExpress.Utils.AppearanceObject(); AutoSize = true; }
		/// <summary>The label's look; its font is used when UseFont is set (read when the label is laid out).</summary>
		public DevExpress.Utils.AppearanceObject Appearance { get; private set; }
		protected override void OnLayout(LayoutEventArgs e) {
			if (Appearance.Options.UseFont && Appearance.Font != null && Font != Appearance.Font) Font = Appearance.Font;
			base.OnLayout(e);
		}
		public LabelAutoSizeMode AutoSizeMode {
			get { return autoSizeMode; }
			set {
				autoSizeMode = value;
				AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
			}
		}
	}
}
