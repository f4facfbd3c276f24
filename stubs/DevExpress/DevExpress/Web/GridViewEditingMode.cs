// Stand-in for DevExpress.Web.GridViewEditingMode: how a grid edits its rows.
namespace DevExpress.Web {
	public enum GridViewEditingMode { Inline, EditForm, EditFormAndDisplayRow, PopupEditForm, Batch }
}
