// Stand-in for DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection: the items of a check list; a value added
// becomes an item.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Controls {
	public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem> {
		public void Add(object value) { base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); }
		public void Add(object value, bool isChecked) { base.Add(new CheckedListBoxItem(value, isChecked)); }
		public void AddRange(object[] values) { foreach (object value in values) Add(value); }
		public List<object> GetCheckedValues() { return this.Where(item => item.CheckState == CheckState.Checked).Select(item => item.Value).ToList(); }
	}
}
