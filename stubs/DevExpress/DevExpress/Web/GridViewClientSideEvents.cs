// Stand-in for DevExpress.Web.GridViewClientSideEvents: a grid's client-side handlers (a row clicked twice, a row focused).
namespace DevExpress.Web {
	public class GridViewClientSideEvents : ClientSideEvents {
		public string RowDblClick { get { return GetEventHandler("RowDblClick"); } set { SetEventHandler("RowDblClick", value); } }
		public string FocusedRowChanged { get { return GetEventHandler("FocusedRowChanged"); } set { SetEventHandler("FocusedRowChanged", value); } }
	}
}
