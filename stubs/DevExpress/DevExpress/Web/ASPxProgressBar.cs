// Stand-in for DevExpress.Web.ASPxProgressBar: the bar a page's script fills (a div, with its position and maximum as
// data attributes).
using System.Globalization;
using System.Web.UI;
namespace DevExpress.Web {
	public class ASPxProgressBar : ASPxWebControl {
		public decimal Minimum { get; set; }
		public decimal Maximum { get; set; } = 100;
		public decimal Position { get; set; }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			writer.AddAttribute("data-position", Position.ToString(CultureInfo.InvariantCulture));
			writer.AddAttribute("data-maximum", Maximum.ToString(CultureInfo.InvariantCulture));
			base.AddAttributesToRender(writer);
		}
	}
}
