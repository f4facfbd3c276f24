// Stand-in for DevExpress.XtraRichEdit.RichEditRangePermissionVisibility: when editable ranges are shown.
namespace DevExpress.XtraRichEdit {
	public enum RichEditRangePermissionVisibility { Auto, Visible, Hidden }
}
