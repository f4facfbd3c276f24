// Stand-in for the rich-edit model's DocumentFormatsDependencies: the import and export set-up a model is made with (the formats of this stand-in need none).
namespace DevExpress.XtraRichEdit.Model {
	public class DocumentFormatsDependencies { }
}
