// Stand-in for DevExpress.Web.ASPxSpinEdit: a text box for a number (its Value a decimal, or null when empty and
// allowed), whole or with decimal places.
using System.Globalization;
namespace DevExpress.Web {
	public class ASPxSpinEdit : ASPxEditBase {
		public decimal Number {
			get { decimal number; return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : 0; }
			set { Text = value.ToString(CultureInfo.InvariantCulture); }
		}
		public bool AllowNull { get; set; } = true;
		public SpinEditNumberType NumberType { get; set; }
		public int DecimalPlaces { get; set; }
		public override object Value {
			get { return AllowNull && string.IsNullOrWhiteSpace(Text) ? null : (object)(NumberType == SpinEditNumberType.Integer && DecimalPlaces == 0 ? decimal.Truncate(Number) : Number); }
			set { if (value == null) Text = ""; else Number = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
		}
	}
}
