// Stand-in for DevExpress.XtraWizard.WizardPageChangedEventArgs and its handler: a wizard changed from one page to another, forward or backward.
using System;
namespace DevExpress.XtraWizard {
	public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
	public class WizardPageChangedEventArgs : EventArgs {
		public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) {
			PrevPage = prevPage;
			Page = page;
			Direction = direction;
		}
		public BaseWizardPage PrevPage { get; private set; }
		public BaseWizardPage Page { get; private set; }
		public Direction Direction { get; private set; }
	}
}
