// Stand-in for DevExpress.Office.Utils.OfficeNativeImage: an image's bytes, its format and its key in an image cache.
using System.Drawing.Imaging;
namespace DevExpress.Office.Utils {
	public class OfficeNativeImage {
		public OfficeNativeImage(byte[] bytes) { Bytes = bytes; }
		public byte[] Bytes { get; private set; }
		public int ImageCacheKey { get; internal set; }
		public ImageFormat RawFormat {
			get {
				if (Bytes.Length > 3 && Bytes[0] == 0x89 && Bytes[1] == 0x50) return ImageFormat.Png;
				if (Bytes.Length > 2 && Bytes[0] == 0xFF && Bytes[1] == 0xD8) return ImageFormat.Jpeg;
				if (Bytes.Length > 2 && Bytes[0] == 0x47 && Bytes[1] == 0x49) return ImageFormat.Gif;
				if (Bytes.Length > 2 && Bytes[0] == 0x42 && Bytes[1] == 0x4D) return ImageFormat.Bmp;
				return ImageFormat.MemoryBmp;
			}
		}
	}
}
