// Stand-in for DevExpress.Web.MenuItem: an entry of a menu, with its sub-entries.
using System.Collections.Generic;
namespace DevExpress.Web {
	public class MenuItem {
		public MenuItem() { }
		public MenuItem(string text) { Text = text; }
		public string Text { get; set; }
		public string Name { get; set; }
		public List<MenuItem> Items { get; } = new List<MenuItem>();
	}
}
