// Stand-in for the DevExpress.XtraBars enumerations a bar item's place and look are set with.
namespace DevExpress.XtraBars {
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
	public enum BarItemLinkAlignment { Default, Left, Right }
	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
	[System.Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4 }
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
	[System.Flags] public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
	public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText }
}
