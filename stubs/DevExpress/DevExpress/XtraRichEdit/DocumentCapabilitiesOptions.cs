// Stand-in for DevExpress.XtraRichEdit.DocumentCapabilitiesOptions: which document features the editor allows.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraRichEdit {
	public class DocumentCapabilitiesOptions : BaseOptions {
		public DocumentCapabilitiesOptions() : this(new NumberingOptions()) { }
		public DocumentCapabilitiesOptions(NumberingOptions numbering) { Numbering = numbering; }
		public NumberingOptions Numbering { get; private set; }
		public DocumentCapability CharacterStyle { get; set; }
		public bool CharacterStyleAllowed { get { return CharacterStyle == DocumentCapability.Default || CharacterStyle == DocumentCapability.Enabled; } }
	}
}
