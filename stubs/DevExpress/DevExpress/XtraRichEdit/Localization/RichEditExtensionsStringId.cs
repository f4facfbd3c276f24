// Stand-in for the rich edit extension string ids that the colour items ask for.
namespace DevExpress.XtraRichEdit.Localization {
	public enum RichEditExtensionsStringId {
		ColorButtonEditAutomaticColorCaption,
		DropDownCaption_GalleryAutomaticColorItem,
		TextColorPicker_Automatic
	}
}
