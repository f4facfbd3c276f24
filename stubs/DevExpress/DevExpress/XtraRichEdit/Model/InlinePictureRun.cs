// Stand-in for the rich-edit model's InlinePictureRun: a picture in the text line.
using DevExpress.Office.Utils;
namespace DevExpress.XtraRichEdit.Model {
	public class InlinePictureRun : TextRunBase {
		public InlinePictureRun(OfficeImage image) { Image = image; }
		public OfficeImage Image { get; private set; }
		public override string Text { get { return "\uFFFC"; } }
	}
}
