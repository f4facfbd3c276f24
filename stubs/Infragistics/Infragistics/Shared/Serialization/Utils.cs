// Stand-in for the Infragistics.Shared serialization helpers: read and write a property in ISerializable data.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
    public static class Utils
    {
        public static void SerializeProperty(SerializationInfo info, string name, object value)
        {
            info.AddValue(name, value);
        }

        /// <summary>Writes the value only when it can be serialized.</summary>
        public static void SerializeObjectProperty(SerializationInfo info, string name, object value)
        {
            if (IsSafelySerializable(value))
                info.AddValue(name, value);
        }

        /// <summary>The entry's value as the type, or the default when it can not be had as that type.</summary>
        public static object DeserializeProperty(SerializationEntry entry, Type type, object defaultValue)
        {
            object value = entry.Value;
            if (value == null || type.IsInstanceOfType(value))
                return value ?? defaultValue;
            try
            {
                if (type.IsEnum)
                    return Enum.ToObject(type, value);
                return ConvertValue(value, type, false) ?? defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static object DeserializeObjectProperty(SerializationEntry entry) { return entry.Value; }

        public static bool IsSafelySerializable(object value)
        {
            return value != null && value.GetType().IsSerializable;
        }

        /// <summary>Converts through the type converters; with throwOnFail false a failure gives null.</summary>
        public static object ConvertValue(object value, Type type, bool throwOnFail)
        {
            try
            {
                if (value == null || type.IsInstanceOfType(value))
                    return value;
                TypeConverter to = TypeDescriptor.GetConverter(type);
                if (to.CanConvertFrom(value.GetType()))
                    return to.ConvertFrom(null, CultureInfo.CurrentCulture, value);
                return TypeDescriptor.GetConverter(value).ConvertTo(null, CultureInfo.CurrentCulture, value, type);
            }
            catch (Exception)
            {
                if (throwOnFail)
                    throw;
                return null;
            }
        }

        /// <summary>The value as text, with the format when it is formattable.</summary>
        public static string ConvertToString(object value, string format, IFormatProvider provider)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format))
                return formattable.ToString(format, provider);
            return formattable != null ? formattable.ToString(null, provider) : value.ToString();
        }
    }
}
