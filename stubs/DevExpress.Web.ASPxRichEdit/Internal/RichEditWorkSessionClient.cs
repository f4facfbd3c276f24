// Stand-in for the web rich edit's RichEditWorkSessionClient: a control that works on a session's document, with what it lets its users do.
using DevExpress.XtraRichEdit;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class RichEditWorkSessionClient {
		public RichEditWorkSessionClient(ASPxRichEditBehaviorSettings behaviorOptions, DocumentCapabilitiesOptions documentCapabilitiesOptions) {
			RichEditBehaviorOptions = behaviorOptions;
			DocumentCapabilitiesOptions = documentCapabilitiesOptions;
		}
		public ASPxRichEditBehaviorSettings RichEditBehaviorOptions { get; private set; }
		public DocumentCapabilitiesOptions DocumentCapabilitiesOptions { get; private set; }
	}
}
