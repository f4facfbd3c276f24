// Stand-in for DevExpress.XtraBars.BarItemImageOptions: the images of a bar item.
using System.Drawing;
namespace DevExpress.XtraBars {
	public class BarItemImageOptions {
		public Image Image { get; set; }
		public Image LargeImage { get; set; }
	}
}
