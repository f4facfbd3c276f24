namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Modes of tab selection when a tab isn't visible
	/// </summary>
	public enum MultiRowSelectionStyle
	{
		/// <summary>
		/// The default value for each tab style
		/// <p class="body"> Default values per style are:</p>
		/// <ul>
		/// <li>Optimistic - ScrollRow</li>
		/// <li>WordPad - SwapRow</li>
		/// <li>WindowsXP- HighlightTab</li>
		/// <li>IE7- ScrollRowWrap</li>
		/// </ul>
		/// </summary>
		DefaultForStyle = 0,
		
		/// <summary>
		/// Swaps the selected tab with the first tab on the first visible row
		/// </summary>
		SwapRow = 1,
		
		/// <summary>
		/// Scrolls the selected row using the ScrollArrows to the first visible row
		/// </summary>
		ScrollRow = 3,
		
		/// <summary>
		/// Tabs remain fixed wrapped over multiple rows.  ScrollButtons will not draw
		/// </summary>
		HighlightTab = 2,

		/// <summary>
		/// IE7 style selection they need to be able to be draw the close button for more than one tab so this enum is provided
		/// This enum is only valid for the TabbedWindows horizontal alignment mode
		/// </summary>
		ScrollRowWrap = 4,

	}
}
