// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServerOptions: a document server's options.
namespace DevExpress.XtraRichEdit {
	public class RichEditDocumentServerOptions {
		public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
	}
}
