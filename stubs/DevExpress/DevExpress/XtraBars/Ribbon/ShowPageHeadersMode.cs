// Stand-in for DevExpress.XtraBars.Ribbon.ShowPageHeadersMode: whether the ribbon shows its page headers.
namespace DevExpress.XtraBars.Ribbon {
	public enum ShowPageHeadersMode { Default, Show, Hide }
}
