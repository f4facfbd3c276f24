// Stand-in for the CRM desktop program's pick-list field control: a drop-down of a detail view that shows and edits one field of the current record.
using System;
using System.Windows.Forms;
using Act.Framework.MutableEntities;

namespace Act.UI.PickList
{
    public class BasePickListControl : ComboBox, IExtendedMutableEntityFieldBoundControl
    {
        private MutableEntity record;
        private bool binding;

        internal BasePickListControl(MutableEntityFieldDescriptor field)
        {
            FieldDescriptor = field;
            Name = field.ColumnName;
        }

        public MutableEntityFieldDescriptor FieldDescriptor { get; }
        public MutableEntityFieldDescriptor MutableEntityFieldDescriptor => FieldDescriptor;

        /// <summary>Shows the field's value of this record; what the user types is set on the record (saved by its Update).</summary>
        internal void Bind(MutableEntity current)
        {
            binding = true;
            record = current;
            Text = current == null ? "" : Convert.ToString(FieldDescriptor.GetValue(current));
            binding = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!binding && record != null && !FieldDescriptor.IsReadOnly) FieldDescriptor.SetValue(record, Text);
        }
    }
}
