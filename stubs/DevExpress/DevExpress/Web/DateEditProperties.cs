// Stand-in for DevExpress.Web.DateEditProperties: the display settings of a date column.
namespace DevExpress.Web {
	public class DateEditProperties : EditPropertiesBase {
	}
}
