// Stand-in for DevExpress.XtraWizard.BaseWizardPage: a page of a wizard: its title (Text), which of the wizard's buttons it allows, and whether the wizard shows it at all (Visible).
using System;
using System.Windows.Forms;
namespace DevExpress.XtraWizard {
	public class BaseWizardPage : Panel {
		bool allowBack = true, allowNext = true, allowCancel = true, allowFinish = true, visible = true;
		public bool AllowBack { get { return allowBack; } set { allowBack = value; Changed(); } }
		public bool AllowNext { get { return allowNext; } set { allowNext = value; Changed(); } }
		public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; Changed(); } }
		public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; Changed(); } }
		// Whether the wizard steps through this page; a page left out is never shown.
		public new bool Visible { get { return visible; } set { visible = value; Changed(); } }
		// Whether this is the page the wizard shows now.
		internal bool Shown { set { base.Visible = value; } }
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			Changed();
		}
		internal void Changed() {
			WizardControl wizard = Parent as WizardControl;
			if (wizard != null) wizard.UpdatePage();
		}
	}
}
