// Stand-in for DevExpress.XtraDataLayout.DataLayoutControl: a layout control that makes one item and editor per field of its data source (RetrieveFields); FieldRetrieving may choose a field's editor type.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
namespace DevExpress.XtraDataLayout {
	public class DataLayoutControl : LayoutControl {
		public object DataSource { get; set; }
		public event FieldRetrievingEventHandler FieldRetrieving;
		public void RetrieveFields() {
			foreach (LayoutControlItem old in Items.OfType<LayoutControlItem>()) if (old.Control != null) old.Control.Dispose();
			Items.Clear();
			Controls.Clear();
			foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(DataSource)) {
				FieldRetrievingEventArgs e = new FieldRetrievingEventArgs(field.Name, field.PropertyType);
				if (FieldRetrieving != null) FieldRetrieving(this, e);
				Control editor = (Control)Activator.CreateInstance(e.Handled && e.EditorType != null ? e.EditorType : typeof(TextEdit));
				editor.Name = field.Name;
				AddItem(new LayoutControlItem { Name = field.Name, Text = field.DisplayName, Control = editor, Tag = field.Name });
			}
			ArrangeItems();
		}
	}
}
