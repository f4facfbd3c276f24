// Stand-in for DevExpress.Data.SummaryItemType: the kind of summary of a column.
namespace DevExpress.Data {
	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}
