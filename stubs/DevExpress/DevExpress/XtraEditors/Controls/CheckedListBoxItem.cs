// Stand-in for DevExpress.XtraEditors.Controls.CheckedListBoxItem: an item of a check list: its value, description and state.
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Controls {
	public class CheckedListBoxItem {
		public CheckedListBoxItem() { }
		public CheckedListBoxItem(object value) { Value = value; }
		public CheckedListBoxItem(object value, bool isChecked) { Value = value; CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
		public object Value { get; set; }
		public string Description { get; set; }
		public CheckState CheckState { get; set; }
		public override string ToString() { return string.IsNullOrEmpty(Description) ? System.Convert.ToString(Value) : Description; }
	}
}
