// Stand-in for DevExpress.Web.ASPxSpinEdit: a text box for a number.
using System.Globalization;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxSpinEdit : TextBox {
		public decimal Number {
			get { decimal number; return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : 0; }
			set { Text = value.ToString(CultureInfo.InvariantCulture); }
		}
	}
}
