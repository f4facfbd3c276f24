namespace IxviVex
{
    using System;
    using System.Globalization;
    using Act.Framework.MutableEntities;

    public partial class MutableEntities
    {
        /// <summary>
        /// Sets a field through its descriptor. With a format string a formattable value is written as its formatted
        /// text; text written to a date, number or yes/no field is read as such (empty text clears the field).
        /// </summary>
        public void setField(MutableEntity entity, MutableEntityFieldDescriptor fd, object value, string formatString = null)
        {
            if (fd == null)
                throw new ArgumentNullException(nameof(fd), "The field does not exist.");

            if (!string.IsNullOrEmpty(formatString) && value is IFormattable)
                value = ((IFormattable)value).ToString(formatString, CultureInfo.CurrentCulture);

            if (value is string && fd.PropertyType != typeof(string))
                value = string.IsNullOrWhiteSpace((string)value) ? null : Convert.ChangeType(value, fd.PropertyType, CultureInfo.CurrentCulture);

            fd.SetValue(entity, value);
        }
    }
}
