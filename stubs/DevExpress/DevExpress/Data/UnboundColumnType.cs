// Stand-in for DevExpress.Data.UnboundColumnType: the value type of a column filled by code (Bound: from the data source).
namespace DevExpress.Data {
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
