// Stand-in for DevExpress.XtraSplashScreen.SplashScreenManager: shows a wait form (of the type it was made with) over
// its owner while work runs, and closes it; closing when none is shown throws.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraSplashScreen {
	public class SplashScreenManager : Component {
		readonly Type formType;
		Form shown;
		public SplashScreenManager(Control parent, Type formType, bool useFadeIn, bool useFadeOut, Type parentType, bool allowGlassForm) {
			this.formType = formType;
		}
		public SplashFormStartPosition SplashFormStartPosition { get; set; }
		public Point SplashFormLocation { get; set; }
		public int ClosingDelay { get; set; }
		public bool IsSplashFormVisible { get { return shown != null; } }
		public void ShowWaitForm() {
			if (shown != null) throw new InvalidOperationException("The wait form is already shown.");
			shown = (Form)Activator.CreateInstance(formType);
			if (SplashFormStartPosition == SplashFormStartPosition.Manual) {
				shown.StartPosition = FormStartPosition.Manual;
				shown.Location = SplashFormLocation;
			}
			shown.Show();
			shown.Refresh();
		}
		public void CloseWaitForm() {
			if (shown == null) throw new InvalidOperationException("The wait form is not shown.");
			shown.Close();
			shown.Dispose();
			shown = null;
		}
	}
}
