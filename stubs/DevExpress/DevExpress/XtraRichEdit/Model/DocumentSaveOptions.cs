// Stand-in for the rich-edit model's DocumentSaveOptions: where and how the document was last opened or saved.
using DevExpress.XtraRichEdit;
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentSaveOptions {
		public string CurrentFileName { get; set; }
		public DocumentFormat CurrentFormat { get; set; }
	}
}
