// Stand-in for the web rich edit's settings base: a settings object owned by the control.
namespace DevExpress.Web.ASPxRichEdit {
	public abstract class ASPxRichEditSettingsBase : PropertiesBase {
		protected ASPxRichEditSettingsBase() { }
		protected ASPxRichEditSettingsBase(IPropertiesOwner owner) : base(owner) { }
	}
}
