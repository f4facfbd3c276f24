// Stand-in for DevExpress.Web.GridViewBaseRowTemplateContainer: the container of a grid row's template.
using System.Web.UI;
namespace DevExpress.Web {
	public class GridViewBaseRowTemplateContainer : Control { }
}
