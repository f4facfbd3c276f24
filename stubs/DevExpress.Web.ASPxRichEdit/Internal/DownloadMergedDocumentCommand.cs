// Stand-in for the web rich edit's DownloadMergedDocumentCommand: sends the document with every field showing its result, as an attachment.
using System.Collections.Specialized;
using System.IO;
using DevExpress.XtraRichEdit;
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public class DownloadMergedDocumentCommand : RichEditDownloadCommand {
		public DownloadMergedDocumentCommand(RichEditWorkSession workSession, NameValueCollection parameters) : base(workSession, parameters) { }
		protected override bool IsEnabled() {
			return BehaviorOptions.Download == DocumentCapability.Default || BehaviorOptions.Download == DocumentCapability.Enabled;
		}
		protected override string GetFileName() { return "MergedDocument"; }
		protected override bool IsAsAttachment() { return true; }
		protected override void FillStream(Stream stream) {
			RichEdit.DocumentModel.ToggleAllFieldCodes(false);
			RichEdit.SaveDocument(stream, GetDocumentFormat());
		}
	}
}
