using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;

using Infragistics.Shared;

namespace Infragistics.Win.Design
{
    /// <summary>
    /// TypeConverter for DefaultableInteger.
    /// </summary>
    [ComVisible(false)]
    public class DefaultableIntegerTypeConverter : TypeConverter
	{
		#region CanConvertTo

		/// <summary>
		/// Determines if this converter can convert the object to the specified type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides context.</param>
		/// <param name="destinationType">A <see cref="Type"/> that specifies the type to which you want to convert.</param>
		/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// We need to support the instance creation code conversion.
			if (destinationType == typeof(InstanceDescriptor) ||
				destinationType == typeof(string) ||
				destinationType == typeof(int))
				return true;

			// Conversions to string, int and InstanceDescriptor are declared above; every other
			// type goes to the base converter.
			return base.CanConvertTo(context, destinationType);
		}

		#endregion // CanConvertTo

		#region ConvertTo

		/// <summary>
		/// Converts the specified value to the destination type.
		/// </summary>
		/// <param name="context">The <see cref="ITypeDescriptorContext"/> object.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> object.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The destination <see cref="Type"/>.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Check the destination type.
			if (destinationType == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_173") );

			// Convert to string.
			if (destinationType == typeof(System.String) && value is DefaultableInteger)
			{
				return ((DefaultableInteger)value).ToString(culture);
			}
			else if (destinationType == typeof(int) && value is DefaultableInteger)
			{
				// Returns the stored integer even when the value is a default; IsDefault is not
				// consulted.
				return ((DefaultableInteger)value).Value;
			}
			// We need to support the instance creation code conversion.
			//
			else if (destinationType == typeof(InstanceDescriptor) && value is DefaultableInteger)
			{
				// NOTE!!!! These return types will get ignored because the conversion
				// will reuse the converter from the value being converted. This means that
				// the CanConvertTo and ConvertTo for that type will be called not this one.
				if (((DefaultableInteger)value).IsDefault)
				{
					// Default values are serialized as a call to the parameterless constructor,
					// and non-default ones as a call with the integer.
					ConstructorInfo ci = typeof(DefaultableInteger).GetConstructor(new Type[0]);

					if (ci != null)
						return new InstanceDescriptor(ci, new object[0], true);
				}
				else
				{
					ConstructorInfo ci = typeof(DefaultableInteger).GetConstructor(new Type[] {typeof(int)});

					if (ci != null)
						return new InstanceDescriptor(ci, new object[] { ((DefaultableInteger)value).Value }, true);
				}
			}

			// Reached for other value types, or when the required constructor is not found.
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion // ConvertTo

		#region CanConvertFrom
		/// <summary>
		/// Determines if this converter can convert the object from the specified type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides context.</param>
		/// <param name="sourceType">A <see cref="Type"/> that specifies the type to which you want to convert.</param>
		/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string) ||
				sourceType == typeof(int))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}
		#endregion // CanConvertFrom

		#region ConvertFrom
		/// <summary>
		/// Converts the specified <see cref="System.Object"/> to <see cref="DefaultableInteger"/>.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/>.</param>
		/// <param name="culture">An <see cref="System.Globalization.CultureInfo"/>.</param>
		/// <param name="value">The <see cref="System.Object"/> being converted.</param>
		/// <returns>The converted <see cref="System.Object"/> value.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Parsing uses the given culture, matching ToString(culture) above so values
			// round-trip.
			if (value is string)
				return DefaultableInteger.Parse(value as string, culture);

			if (value is int)
				return new DefaultableInteger((int)value);

			// Null becomes a default-state value instead of being passed to the base converter.
			if (value == null)
				return new DefaultableInteger();

			return base.ConvertFrom(context, culture, value);
		}
		#endregion // ConvertFrom
	}
}
