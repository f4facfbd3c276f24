// Stand-in for the Infragistics.Shared primitive type converter: shows a property typed object as the text of its value.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
    public class PrimitiveTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string ? value : base.ConvertFrom(context, culture, value);
        }
    }
}
