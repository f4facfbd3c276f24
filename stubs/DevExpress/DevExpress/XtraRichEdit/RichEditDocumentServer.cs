// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServer: a document opened, read and saved without a view.
using System;
using DevExpress.XtraRichEdit.Internal;
namespace DevExpress.XtraRichEdit {
	public class RichEditDocumentServer : InternalRichEditDocumentServer, IDisposable {
		public virtual void Dispose() { }
	}
}
