// Stand-in for DevExpress.Web.RibbonColorButtonItem: a ribbon button that picks a colour, with its "automatic" entry.
using System.Drawing;
namespace DevExpress.Web {
	public class RibbonColorButtonItem : RibbonButtonItem {
		public RibbonColorButtonItem() { }
		public RibbonColorButtonItem(string name, RibbonItemSize size) : base(name, size) { }
		public Color Color { get; set; }
		public Color AutomaticColor { get; set; }
		public string AutomaticColorItemCaption { get; set; }
		public string AutomaticColorItemValue { get; set; }
	}
}
