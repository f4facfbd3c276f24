// Stand-in for DevExpress.Web.GridHeaderFilterMode: how a column's header filter offers its values.
namespace DevExpress.Web {
	public enum GridHeaderFilterMode { Default, List, CheckedList, DateRangePicker, DateRangeCalendar }
}
