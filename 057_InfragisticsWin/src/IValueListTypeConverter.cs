using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{


    /// <summary>
    /// 	Defines the converter used to convert an <see cref="IValueList"/> object to a string representation for use in an additional UITypeEditor interface.
    /// </summary>
    public sealed class IValueListTypeConverter : TypeConverter
    {

        /// <summary>
        /// 	Returns whether this converter can convert the object to the specified type.
        /// </summary>
        /// <param name="context">
        /// 	<para>
        /// 		<see langword="An"/> <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// 	</para>
        /// </param>
        /// <param name="destinationType">
        /// 	<para>
        /// 		The <see cref="Type"/> to convert the value to.
        /// 	</para>
        /// </param>
        /// <returns>
        /// 	<para>
        /// 		<see langword="true"/> if the value is converted; otherwise, <see langword="false"/>.
        /// 	</para>
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is added here; every other destination type is left to the base
            // TypeConverter.
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        /// 	<para>
        /// 		Converts the specified value to a string representation for use in an additional UITypeEditor interface.
        /// 	</para>
        /// </summary>
        /// <param name="context">
        /// 	<para>
        /// 		The <see cref="ITypeDescriptorContext"/> that provides the format context.
        /// 	</para>
        /// </param>
        /// <param name="culture">
        /// 	<para>
        /// 		The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.
        /// 	</para>
        /// </param>
        /// <param name="value">
        /// 	<para>
        /// 		The value to convert.
        /// 	</para>
        /// </param>
        /// <param name="destinationType">
        /// 	<para>
        /// 		The type to convert the value to.
        /// 	</para>
        /// </param>
        /// <returns>
        /// 	<para>
        /// 		An <see cref="object"/> that represents the converted value.
        /// 	</para>
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A null destination type is rejected before any comparison, so it never reaches the
            // base converter.
            if (destinationType == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

            if (destinationType == typeof(string))
            {

                // A null value still converts, to the localized "ValueListNull" text, so the
                // property grid can show an entry for having no value list.
                if (value == null)
                    return SR.GetString("ValueListNull");

                // A ValueList and any other non-control object both use ToString; a control is
                // shown by its Name, which the editor later matches against the drop-down entries
                // to preselect the current one.
                if (value is ValueList)
                    return value.ToString();

                else if (value is Control)
                    return ((Control)value).Name;

                else
                    return value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
