// Stand-in for DevExpress.Web.EditPropertiesBase: the display settings of a column's editor (a .NET format string).
namespace DevExpress.Web {
	public class EditPropertiesBase {
		public string DisplayFormatString { get; set; }
		/// <summary>The value as the column shows it.</summary>
		public string Format(object value) {
			if (value == null) return "";
			return string.IsNullOrEmpty(DisplayFormatString) ? value.ToString() : string.Format("{0:" + DisplayFormatString + "}", value);
		}
	}
}
