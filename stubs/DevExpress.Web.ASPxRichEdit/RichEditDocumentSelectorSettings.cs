// Stand-in for the web rich edit's RichEditDocumentSelectorSettings: the settings of its open-document selector.
namespace DevExpress.Web.ASPxRichEdit {
	public class RichEditDocumentSelectorSettings : ASPxRichEditSettingsBase {
		public RichEditDocumentSelectorSettings(IPropertiesOwner owner) : base(owner) { CommonSettings = new FileManagerSettings(owner); }
		public FileManagerSettings CommonSettings { get; private set; }
	}
}
