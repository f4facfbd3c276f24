// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsPrint: how a grid view prints.
using DevExpress.Utils.Controls;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridOptionsPrint : BaseOptions {
		public bool AutoWidth { get; set; } = true;
		public bool PrintHorzLines { get; set; } = true;
		public bool PrintDetails { get; set; }
	}
}
