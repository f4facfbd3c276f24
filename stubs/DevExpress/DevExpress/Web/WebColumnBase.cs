// Stand-in for DevExpress.Web.WebColumnBase: the base of grid columns: its caption, name, visibility and place.
namespace DevExpress.Web {
	public abstract class WebColumnBase {
		public string Caption { get; set; }
		public string Name { get; set; }
		public bool Visible { get; set; } = true;
		/// <summary>Its place among the visible columns (-1: hidden).</summary>
		public int VisibleIndex { get; set; } = -1;
		/// <summary>Its place in the grid's column collection.</summary>
		public int Index { get; internal set; } = -1;
	}
}
