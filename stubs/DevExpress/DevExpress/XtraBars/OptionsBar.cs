// Stand-in for DevExpress.XtraBars.OptionsBar: how a bar lays out and may be changed.
namespace DevExpress.XtraBars {
	public class OptionsBar {
		public bool MultiLine { get; set; }
		public bool UseWholeRow { get; set; }
		public bool AllowQuickCustomization { get; set; } = true;
		public bool DrawDragBorder { get; set; } = true;
	}
}
