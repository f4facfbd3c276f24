// Stand-in for DevExpress.XtraWizard.CompletionWizardPage: a wizard's closing page.
namespace DevExpress.XtraWizard {
	public class CompletionWizardPage : BaseWizardPage {
	}
}
