// Stand-in for DevExpress.XtraWizard.WizardPageCollection: a wizard's pages in order; a page added also becomes a child of the wizard.
using System.Collections.ObjectModel;
namespace DevExpress.XtraWizard {
	public class WizardPageCollection : Collection<BaseWizardPage> {
		readonly WizardControl owner;
		internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
		public void AddRange(BaseWizardPage[] pages) {
			foreach (BaseWizardPage page in pages) Add(page);
		}
		protected override void InsertItem(int index, BaseWizardPage item) {
			base.InsertItem(index, item);
			if (item.Parent != owner) owner.Controls.Add(item);
		}
	}
}
