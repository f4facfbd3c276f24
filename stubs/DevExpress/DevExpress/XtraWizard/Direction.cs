// Stand-in for DevExpress.XtraWizard.Direction: whether a wizard moves to a later or an earlier page.
namespace DevExpress.XtraWizard {
	public enum Direction { Forward, Backward }
}
