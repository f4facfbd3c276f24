/*
 * Property ids of the tab control object model, numbered 0 to 44 with no gaps or repeats, with
 * TabItem at 0. Several appearance ids have similar names but separate numbers.
 */
namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Identifies a property of the UltraTabControl object model.
	/// </summary>
	public enum TabPropertyIds
	{
		TabItem					= 0,
		Text					= 1,
		Enabled					= 2,
		ToolTip					= 3,
		Appearance				= 4,
        HotTrackAppearance      = 5,
        SelectedAppearance      = 6,
		TabWidth				= 7,
		Appearances				= 8,
		HotTracking				= 9,
        TabAreaAppearance       = 10,
        TabSizing				= 11,
		SelectedTabIndex		= 12,
		FirstDisplayedTabIndex	= 13,
		FirstDisplayedTab		= 14,
		SelectedTab				= 15,
		Visible					= 16,
		Settings				= 17,
		Tabs					= 18,
		TabInfo					= 19,
		TabButtonStyle			= 20,
		TabStyle				= 21,
		ShowToolTips			= 22,
		AutoSelect				= 23,
		AutoSelectDelay			= 24,
		/// <summary>
		/// SelectedTabAppearance (25) and HotTrackTabAppearance (26) are separate from
		/// SelectedAppearance (6) and HotTrackAppearance (5), so a switch case on one id does not
		/// match the other.
		/// </summary>
		SelectedTabAppearance	= 25,
		HotTrackTabAppearance	= 26,
		TabAppearance			= 27,
		TabLocation				= 28,
		ShowCloseButton			= 29,
		ScrollButtons			= 30,
		ShowButtonSeparators	= 31,
		InterTabSpacing			= 32,
		CaptionOrientation		= 33,
		ButtonStyle				= 34,
		TabItemSize				= 35,
		TabHeight				= 36,
		ImageSize				= 37,
		ScaleImages				= 38,
		HotkeyPrefix			= 39,
		ImageList				= 40,
		ScrollArrowStyle		= 41,
		Padding					= 42,
		TabsPerRow				= 43,	
		MaxTabWidth				= 44,
	}
}
