// Stand-in for DevExpress.Web.ScalePosition: where a track bar shows its scale.
namespace DevExpress.Web {
	public enum ScalePosition { None, LeftOrTop, RightOrBottom, Both }
}
