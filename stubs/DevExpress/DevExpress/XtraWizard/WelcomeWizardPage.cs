// Stand-in for DevExpress.XtraWizard.WelcomeWizardPage: a wizard's opening page.
namespace DevExpress.XtraWizard {
	public class WelcomeWizardPage : BaseWizardPage {
	}
}
