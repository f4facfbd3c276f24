// Stand-in for DevExpress.XtraBars.BarToolbarsListItem: an item listing a bar manager's toolbars (nothing to list here).
namespace DevExpress.XtraBars {
	public class BarToolbarsListItem : BarItem {
	}
}
