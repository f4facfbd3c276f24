// Stand-in for DevExpress.Web.EditFormat: how a date editor shows its value while edited.
namespace DevExpress.Web {
	public enum EditFormat { Date, DateTime, Time, Custom }
}
