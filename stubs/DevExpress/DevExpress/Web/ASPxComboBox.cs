// Stand-in for DevExpress.Web.ASPxComboBox: a drop-down list editor.
namespace DevExpress.Web {
	public class ASPxComboBox : ASPxListEdit {
	}
}
