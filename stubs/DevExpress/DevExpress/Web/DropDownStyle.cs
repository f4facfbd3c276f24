// Stand-in for DevExpress.Web.DropDownStyle: whether a combo box takes only its items or also typed text.
namespace DevExpress.Web {
	public enum DropDownStyle { DropDownList, DropDown }
}
