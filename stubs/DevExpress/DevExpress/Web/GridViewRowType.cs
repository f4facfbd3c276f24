// Stand-in for DevExpress.Web.GridViewRowType: the kind of a grid row.
namespace DevExpress.Web {
	public enum GridViewRowType { Data, Group, Header, Footer, GroupFooter, Filter, Detail, EmptyDataRow }
}
