// Stand-in for DevExpress.XtraEditors.BaseCheckedListBoxControl: a list of check boxes (a CheckedListBox inside); its
// items are CheckedListBoxItems and a change of state raises ItemCheck.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors {
	public class BaseCheckedListBoxControl : Control {
		readonly CheckedListBox box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
		readonly ItemCollection items;
		bool syncing;
		public BaseCheckedListBoxControl() {
			items = new ItemCollection(this);
			box.ItemCheck += (s, e) => {
				if (syncing) return;
				items[e.Index].CheckState = e.NewValue;
				ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue));
			};
			Controls.Add(box);
		}
		public CheckedListBoxItemCollection Items { get { return items; } }
		public List<int> CheckedIndices { get { return Enumerable.Range(0, items.Count).Where(i => items[i].CheckState == CheckState.Checked).ToList(); } }
		public event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
		public void SetItemChecked(int index, bool value) {
			items[index].CheckState = value ? CheckState.Checked : CheckState.Unchecked;
			Refill();
		}
		internal void Refill() {
			syncing = true;
			try {
				box.Items.Clear();
				foreach (CheckedListBoxItem item in items) box.Items.Add(item, item.CheckState);
			} finally { syncing = false; }
		}
		class ItemCollection : CheckedListBoxItemCollection {
			readonly BaseCheckedListBoxControl owner;
			public ItemCollection(BaseCheckedListBoxControl owner) { this.owner = owner; }
			protected override void InsertItem(int index, CheckedListBoxItem item) { base.InsertItem(index, item); owner.Refill(); }
			protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Refill(); }
			protected override void ClearItems() { base.ClearItems(); owner.Refill(); }
		}
	}
}
