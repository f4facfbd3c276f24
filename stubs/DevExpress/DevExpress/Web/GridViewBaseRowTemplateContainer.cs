// Stand-in for DevExpress.Web.GridViewBaseRowTemplateContainer: the container of a grid row's template: the row and its key.
using System.Web.UI;
namespace DevExpress.Web {
	public class GridViewBaseRowTemplateContainer : Control, INamingContainer {
		public GridViewBaseRowTemplateContainer(ASPxGridView grid, int visibleIndex) { Grid = grid; VisibleIndex = visibleIndex; }
		public ASPxGridView Grid { get; private set; }
		public int VisibleIndex { get; private set; }
		public object KeyValue { get { return Grid.GetRowKey(VisibleIndex); } }
	}
}
