// Stand-in for DevExpress.Office.Model.ImageCacheBase: a document's images by key, keys counted from 1.
using System.Collections.Generic;
using DevExpress.Office.Utils;
namespace DevExpress.Office.Model {
	public class ImageCacheBase {
		readonly Dictionary<int, OfficeNativeImage> images = new Dictionary<int, OfficeNativeImage>();
		public void RegisterImage(OfficeNativeImage image) {
			if (image.ImageCacheKey > 0 && images.ContainsKey(image.ImageCacheKey)) return;
			image.ImageCacheKey = images.Count + 1;
			images.Add(image.ImageCacheKey, image);
		}
		public OfficeReferenceImage GetImageByKey(int key) {
			OfficeNativeImage image;
			return images.TryGetValue(key, out image) ? new OfficeReferenceImage(null, image) : null;
		}
	}
}
