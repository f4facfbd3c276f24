// Stand-in for DevExpress.Office.Utils.OfficeImage: an image of a document, held in its image cache.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace DevExpress.Office.Utils {
	public abstract class OfficeImage {
		protected OfficeImage(IDocumentModel documentModel, OfficeNativeImage nativeImage) { DocumentModel = documentModel; EncapsulatedOfficeNativeImage = nativeImage; }
		public IDocumentModel DocumentModel { get; private set; }
		public OfficeNativeImage EncapsulatedOfficeNativeImage { get; private set; }
		public int ImageCacheKey { get { return EncapsulatedOfficeNativeImage.ImageCacheKey; } }
		public ImageFormat RawFormat { get { return EncapsulatedOfficeNativeImage.RawFormat; } }
		public byte[] GetImageBytes(ImageFormat format) {
			if (format.Equals(RawFormat)) return EncapsulatedOfficeNativeImage.Bytes;
			using (Image image = Image.FromStream(new MemoryStream(EncapsulatedOfficeNativeImage.Bytes)))
			using (MemoryStream result = new MemoryStream()) {
				image.Save(result, format);
				return result.ToArray();
			}
		}
		public OfficeImage Clone(IDocumentModel target) {
			return new OfficeReferenceImage(target, new OfficeNativeImage((byte[])EncapsulatedOfficeNativeImage.Bytes.Clone()));
		}
	}
}
