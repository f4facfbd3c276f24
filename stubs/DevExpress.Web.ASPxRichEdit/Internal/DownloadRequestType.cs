// Stand-in for the download requests the rich edit answers.
namespace DevExpress.Web.ASPxRichEdit.Internal {
	public enum DownloadRequestType {
		DownloadCurrentDocument,
		DownloadMergedDocument,
		PrintCurrentDocument
	}
}
