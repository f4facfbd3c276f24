// Stand-in for the web rich edit's PictureSizeExporter: an inline picture's size in pixels.
using System.Collections;
using System.Drawing;
using System.IO;
using DevExpress.XtraRichEdit.Model;
namespace DevExpress.Web.ASPxRichEdit.Export {
	public static class PictureSizeExporter {
		public static Hashtable ToHashtableFromInlinePicture(InlinePictureRun run) {
			using (Image image = Image.FromStream(new MemoryStream(run.Image.EncapsulatedOfficeNativeImage.Bytes)))
				return new Hashtable { { "width", image.Width }, { "height", image.Height } };
		}
	}
}
