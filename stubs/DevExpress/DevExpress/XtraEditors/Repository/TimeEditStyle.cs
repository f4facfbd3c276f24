// Stand-in for DevExpress.XtraEditors.Repository.TimeEditStyle: how a time editor lets the time be picked.
namespace DevExpress.XtraEditors.Repository {
	public enum TimeEditStyle { SpinButtons, TouchUI }
}
