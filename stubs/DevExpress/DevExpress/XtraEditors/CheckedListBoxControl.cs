// Stand-in for DevExpress.XtraEditors.CheckedListBoxControl: a list of check boxes.
namespace DevExpress.XtraEditors {
	public class CheckedListBoxControl : BaseCheckedListBoxControl {
	}
}
