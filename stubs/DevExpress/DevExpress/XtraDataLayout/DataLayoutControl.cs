// Stand-in for DevExpress.XtraDataLayout.DataLayoutControl: a layout control that makes one item and editor per field of its data source (RetrieveFields); FieldRetrieving may choose a field's editor type, else it goes by the field's type.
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
			Root.Items.Clear();
			Controls.Clear();
			foreach (PropertyDescriptor field in ListBindingHelper.GetListItemProperties(DataSource)) {
				FieldRetrievingEventArgs e = new FieldRetrievingEventArgs(field.Name, field.PropertyType);
				if (FieldRetrieving != null) FieldRetrieving(this, e);
				Control editor = (Control)Activator.CreateInstance(e.Handled && e.EditorType != null ? e.EditorType : EditorFor(field.PropertyType));
				editor.Name = field.Name;
				LayoutControlItem item = new LayoutControlItem { Name = field.Name, Text = field.DisplayName, Control = editor, Tag = field.Name };
				AddItem(item);
				Root.AddItem(item); // the fields stand in the root group
			}
			ArrangeItems();
		}
		// The editor a field of the type gets when FieldRetrieving chooses none.
		static Type EditorFor(Type type) {
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(DateTime)) return typeof(DateEdit);
			if (type == typeof(bool)) return typeof(CheckEdit);
			if (type == typeof(System.Drawing.Image) || type == typeof(byte[])) return typeof(PictureEdit);
			if (type.IsPrimitive || type == typeof(decimal)) return typeof(SpinEdit);
			return typeof(TextEdit);
		}
	}
}
