namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Determines the vertical alignnment of the tabs within the Tab Area within the control, prefectoring
	/// the tabs during hit tests, and showing the buttons together
	/// </summary>
	public enum TabSizing
	{
		/// <summary>
		/// Uses the default TabSizing based on the TabControl.Style
		/// <ul>
		/// <li>Default - AutoSize</li>
		/// <li>WordPad - Fixed</li>
		/// <li>Optimistic - SizeToFit</li>
		/// <li>WindowsXP - Justified</li>
		/// <li>IE7 Optimistic - SizeToFit</li>
		/// <li>IE7 WindowsXP - Justified</li>
		/// </ul>
		/// </summary>
		Default				= 0,

		/// <summary>
		/// Tabs sized by specified minimum and maximum widths
		/// </summary>
		Fixed				= 1,

		/// <summary>
		/// Tabs stretched to fill the whole available width after the tabs are sized.
		/// </summary>
		Justified			= 2,

		/// <summary>
		/// Tabs are auto sized to fit the width of their text after the tabs are sized.
		/// Tabs will be sized with a minimum of the MinTabWidth property and a maximum
		/// of the MaxTabWidth property.
		/// </summary>
		AutoSize			= 3,

		/// <summary>
		/// Tabs are auto sized to fit on a row, starting from the first visible tab and continuing while space is available
		/// Tabs are resized so that no extra space is left on visible area
		/// <p class="body"> An example of when to use this would be when you want at least tab X tabs visible in your UltraTabControl. 
        /// Use <b>FirstDisplayedTab</b>/<b>Index</b> property and scroll methods to move the tab area scroll position. 
        /// </p>
		/// </summary>
		SizeToFit	= 6,

		/// <summary>
		/// Tabs are auto sized to fit on the minimum number of rows required
		/// <p class="body"> An example of when to use this would be when you want to make sure all tabs are visible in your UltraTabControl when it is used in tab group with other tab controls. </p>
		/// </summary>
		Compressed	= 4,

		/// <summary>
		/// Tabs are auto sized by the number of tabs specified per row
		/// <p class="body"> Tab layout style has to be SingleRowTabsPerRow or MultiRowTabsPerRow. </p>
		/// </summary>
		TabsPerRow	= 5,
	}
}
