// Stand-in for the web rich edit's RichEditDialogSettings: the settings of its dialogs.
namespace DevExpress.Web.ASPxRichEdit {
	public class RichEditDialogSettings : ASPxRichEditSettingsBase {
		public RichEditDialogSettings(IPropertiesOwner owner) : base(owner) { SaveFileDialog = new RichEditSaveFileDialogSettings(owner); }
		public RichEditSaveFileDialogSettings SaveFileDialog { get; private set; }
	}
}
