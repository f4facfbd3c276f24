// Stand-in for DevExpress.Office.Utils.OfficeReferenceImage: a document's reference to an image in its cache.
namespace DevExpress.Office.Utils {
	public class OfficeReferenceImage : OfficeImage {
		public OfficeReferenceImage(IDocumentModel documentModel, OfficeNativeImage nativeImage) : base(documentModel, nativeImage) { }
	}
}
