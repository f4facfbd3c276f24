// Stand-in for DevExpress.XtraBars.BarItem: an item that bars and ribbons show, known by its id.
using System.ComponentModel;
namespace DevExpress.XtraBars {
	public class BarItem : Component {
		public int Id { get; set; }
		public string Caption { get; set; }
		public string Name { get; set; }
	}
}
