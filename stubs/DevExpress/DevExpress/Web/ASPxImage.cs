// Stand-in for DevExpress.Web.ASPxImage: an image.
using System.Web.UI.WebControls;
namespace DevExpress.Web {
	public class ASPxImage : Image {
	}
}
