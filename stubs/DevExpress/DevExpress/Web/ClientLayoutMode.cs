// Stand-in for DevExpress.Web.ClientLayoutMode: whether a grid's layout is being saved or restored.
namespace DevExpress.Web {
	public enum ClientLayoutMode { Loading, Saving }
}
