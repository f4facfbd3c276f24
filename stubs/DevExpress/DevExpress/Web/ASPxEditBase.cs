// Stand-in for DevExpress.Web.ASPxEditBase: the base of the editors, a text input whose Value is posted back (the text
// typed; an editor of another kind turns it into its own type), with its display format, validation texts and the
// grid that made it.
using System.Globalization;
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public abstract class ASPxEditBase : TextBox {
		public virtual object Value {
			get { return string.IsNullOrEmpty(Text) ? null : Text; }
			set { Text = value == null ? "" : string.IsNullOrEmpty(DisplayFormatString) ? System.Convert.ToString(value, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, "{0:" + DisplayFormatString + "}", value); }
		}
		/// <summary>The .NET format a value is shown with.</summary>
		public string DisplayFormatString { get; set; }
		public ValidationSettings ValidationSettings { get; } = new ValidationSettings();
		/// <summary>The control (a grid) that created this editor, else null.</summary>
		public object ParentSkinOwner { get; set; }
	}
}
