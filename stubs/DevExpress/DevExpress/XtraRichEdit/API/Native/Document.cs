// Stand-in for DevExpress.XtraRichEdit.API.Native.Document: the document as the programming interface shows it.
namespace DevExpress.XtraRichEdit.API.Native {
	public interface Document { }
}
