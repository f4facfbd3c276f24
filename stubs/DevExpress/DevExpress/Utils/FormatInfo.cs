// Stand-in for DevExpress.Utils.FormatInfo: how a value is turned into text: the kind of value, a format string and
// a format provider (a custom formatter gets the format string and the value).
using System;
namespace DevExpress.Utils {
	public class FormatInfo {
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";
		public IFormatProvider Format { get; set; }
		public string GetDisplayText(object value) {
			if (value == null || value is DBNull) return "";
			ICustomFormatter custom = Format == null ? null : Format.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
			if (custom != null) return custom.Format(FormatString, value, Format);
			IFormattable formattable = value as IFormattable;
			if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && formattable != null) {
				try { return formattable.ToString(FormatString, Format); } catch (FormatException) { }
			}
			return Convert.ToString(value);
		}
	}
}
