// Stand-in for the ribbon's item sizes.
namespace DevExpress.Web {
	public enum RibbonItemSize {
		Normal,
		Small,
		Large
	}
}
