namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Specifies where tabs should draw in the tab control
	/// </summary>
	public enum TabLocation
	{
		/// <summary>
		/// Tabs draw at the top of the tab area
		/// </summary>
		Top = 0,
		/// <summary>
		/// Tabs draw at the bottom of the tab area
		/// </summary>
		Bottom = 1,

		/// <summary>
		/// Tabs draw on the left side of the tab area (orientation forced to RightTop)
		/// </summary>
		Left = 2,

		/// <summary>
		/// Tabs draw on the right of the tab area (orientation forced to RightTop)
		/// </summary>
		Right = 3,
	}
}
