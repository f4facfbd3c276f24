// Stand-in for DevExpress.XtraRichEdit.ConflictNameAction: what a new bookmark with a taken name does.
namespace DevExpress.XtraRichEdit {
	public enum ConflictNameAction { Rename, Skip, Keep }
}
