// Stand-in for DevExpress.XtraEditors.CheckEdit: a check box whose edit value is whether it is checked.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors {
	public class CheckEdit : BaseEdit {
		readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill };
		public CheckEdit() {
			box.CheckedChanged += (s, e) => EditValue = box.Checked;
			Controls.Add(box);
			Height = 20;
		}
		protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
		public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
		public bool Checked { get { return box.Checked; } set { box.Checked = value; } }
		public override object EditValue {
			get { return base.EditValue; }
			set {
				bool on = value is bool && (bool)value;
				if (box.Checked != on) box.Checked = on;
				base.EditValue = value;
			}
		}
		public override string Text { get { return box.Text; } set { box.Text = value; } }
		protected internal override void OnPropertiesChanged() { box.Enabled = !Properties.ReadOnly; }
	}
}
