// Stand-in for DevExpress.XtraEditors.Controls.ComboBoxItemCollection: the items of a combo box's list; a change is handed to its editor.
using System;
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Controls {
	public class ComboBoxItemCollection : Collection<object> {
		readonly Action changed;
		public ComboBoxItemCollection(Action changed) { this.changed = changed; }
		public void AddRange(System.Collections.IEnumerable items) { foreach (object item in items) Add(item); }
		protected override void InsertItem(int index, object item) { base.InsertItem(index, item); changed(); }
		protected override void SetItem(int index, object item) { base.SetItem(index, item); changed(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
		protected override void ClearItems() { base.ClearItems(); changed(); }
	}
}
