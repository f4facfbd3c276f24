// Stand-in for the web rich edit's ASPxRichEditBehaviorSettings: whether users may download and print the document.
using DevExpress.XtraRichEdit;
namespace DevExpress.Web.ASPxRichEdit {
	public class ASPxRichEditBehaviorSettings : ASPxRichEditSettingsBase {
		public ASPxRichEditBehaviorSettings() { }
		public ASPxRichEditBehaviorSettings(IPropertiesOwner owner) : base(owner) { }
		public DocumentCapability Download {
			get { return (DocumentCapability)GetEnumProperty("Download", DocumentCapability.Default); }
			set { SetEnumProperty("Download", DocumentCapability.Default, value); }
		}
		public DocumentCapability Printing {
			get { return (DocumentCapability)GetEnumProperty("Printing", DocumentCapability.Default); }
			set { SetEnumProperty("Printing", DocumentCapability.Default, value); }
		}
		public bool PrintingAllowed { get { return Printing == DocumentCapability.Default || Printing == DocumentCapability.Enabled; } }
	}
}
