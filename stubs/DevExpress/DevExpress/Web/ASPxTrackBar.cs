// Stand-in for DevExpress.Web.ASPxTrackBar: a slider for a number between its minimum and maximum (an input of type
// range); Value is the number (a decimal).
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxTrackBar : ASPxEditBase {
		public ASPxTrackBar() { TextMode = TextBoxMode.Range; }
		public decimal MinValue { get; set; }
		public decimal MaxValue { get; set; } = 10;
		public decimal Step { get; set; } = 1;
		public ScalePosition ScalePosition { get; set; }
		public string ScaleLabelFormatString { get; set; }
		public decimal Position {
			get { decimal value; return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : MinValue; }
			set { Text = value.ToString(CultureInfo.InvariantCulture); }
		}
		public override object Value {
			get { return Position; }
			set { Position = value == null ? MinValue : System.Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
		}
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			writer.AddAttribute("min", MinValue.ToString(CultureInfo.InvariantCulture));
			writer.AddAttribute("max", MaxValue.ToString(CultureInfo.InvariantCulture));
			writer.AddAttribute("step", Step.ToString(CultureInfo.InvariantCulture));
			base.AddAttributesToRender(writer);
		}
	}
}
