// Stand-in for DevExpress.XtraWizard.WizardPageChangingEventArgs and its handler: a wizard is about to change pages; Cancel keeps the current one.
namespace DevExpress.XtraWizard {
	public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
	public class WizardPageChangingEventArgs : WizardPageChangedEventArgs {
		public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) : base(prevPage, page, direction) { }
		public bool Cancel { get; set; }
	}
}
