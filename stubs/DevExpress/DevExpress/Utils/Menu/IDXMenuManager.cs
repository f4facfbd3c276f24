// Stand-in for DevExpress.Utils.Menu.IDXMenuManager: what shows an editor's context menus (a ribbon or bar manager).
namespace DevExpress.Utils.Menu {
	public interface IDXMenuManager {
	}
}
