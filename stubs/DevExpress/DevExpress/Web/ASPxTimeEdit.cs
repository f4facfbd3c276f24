// Stand-in for DevExpress.Web.ASPxTimeEdit: a time editor (a text input of type time); Value is the time on the date
// it was given (or today), or null when empty.
using System;
using System.Globalization;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxTimeEdit : ASPxEditBase {
		DateTime day = DateTime.Today;
		public ASPxTimeEdit() { TextMode = TextBoxMode.Time; }
		public DateTime DateTime {
			get { TimeSpan time; return TimeSpan.TryParse(Text, CultureInfo.InvariantCulture, out time) ? day.Date + time : DateTime.MinValue; }
			set { day = value.Date; Text = value == DateTime.MinValue ? "" : value.ToString("HH:mm", CultureInfo.InvariantCulture); }
		}
		public override object Value {
			get { return string.IsNullOrWhiteSpace(Text) ? null : (object)DateTime; }
			set { DateTime = value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.CurrentCulture); }
		}
	}
}
