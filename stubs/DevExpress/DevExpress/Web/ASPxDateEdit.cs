// Stand-in for DevExpress.Web.ASPxDateEdit: a date editor: the date as text in its edit format (Custom: EditFormatString),
// read back from the posted text; Value is the date, or null when empty.
using System;
using System.Globalization;
namespace DevExpress.Web {
	public class ASPxDateEdit : ASPxEditBase {
		public EditFormat EditFormat { get; set; }
		public string EditFormatString { get; set; }
		string Format {
			get {
				switch (EditFormat) {
					case EditFormat.Custom: return string.IsNullOrEmpty(EditFormatString) ? "d" : EditFormatString;
					case EditFormat.DateTime: return "g";
					case EditFormat.Time: return "t";
					default: return "d";
				}
			}
		}
		public DateTime Date {
			get {
				DateTime date;
				if (DateTime.TryParseExact(Text, Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) || DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) return date;
				return DateTime.MinValue;
			}
			set { Text = value == DateTime.MinValue ? "" : value.ToString(Format, CultureInfo.CurrentCulture); }
		}
		public override object Value {
			get { return string.IsNullOrWhiteSpace(Text) ? null : (object)Date; }
			set { Date = value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.CurrentCulture); }
		}
	}
}
