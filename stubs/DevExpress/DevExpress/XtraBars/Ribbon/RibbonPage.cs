// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage: a page of a ribbon, known by its name and header text.
using System.ComponentModel;
namespace DevExpress.XtraBars.Ribbon {
	public class RibbonPage : Component {
		public string Name { get; set; }
		public string Text { get; set; }
	}
}
