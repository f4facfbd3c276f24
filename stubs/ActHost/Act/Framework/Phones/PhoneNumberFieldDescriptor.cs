// Stand-in for the CRM SDK's descriptor of a phone field: its value is a PhoneNumber, kept as text in the record.
using Act.Framework.ComponentModel;
using Act.Framework.Entities;

namespace Act.Framework.Phones
{
    public class PhoneNumberFieldDescriptor : DBFieldDescriptor
    {
        internal PhoneNumberFieldDescriptor(StoreColumn column) : base(column) { }

        public override object GetValue(object component)
        {
            string text = ((Entity)component).Get(ColumnName) as string;
            return string.IsNullOrEmpty(text) ? null : PhoneNumber.Parse(text);
        }

        public override void SetValue(object component, object value)
        {
            base.SetValue(component, value?.ToString());
        }
    }
}
