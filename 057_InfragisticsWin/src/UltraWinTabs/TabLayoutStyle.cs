namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Defines stretching behavior and configures tab system for single row, or multiple
	/// rows.
	/// </summary>
	public enum TabLayoutStyle
	{
		/// <summary>
		/// Sizes tabs according to to tab length (+optional horizontal padding)
		/// </summary>
		SingleRowAutoSize,

		/// <summary>
		/// Sizes tabs according to min and max tab width
		/// </summary>
		SingleRowFixed,

		/// <summary>
		/// Fixes all tabs widths to the maximum tab width required to display all tabs once
		/// </summary>
		SingleRowSizeToFit,

		/// <summary>
		/// Stretches tabs to fill total tab area (divides unused space evenly)
		/// </summary>
		SingleRowJustified,

		/// <summary>
		/// Stretches tabs to fill total tab area (narrow as possible)
		/// </summary>
		SingleRowCompressed,

		/// <summary>
		/// Stretches tabs to fill total tab width 
		/// In this mode you need to set the TabsPerRow property.
		/// </summary>
		SingleRowTabsPerRow,

		/// <summary>
		/// Sizes tabs according to to tab length (+optional horizontal padding)
		/// </summary>
		MultiRowAutoSize,

		/// <summary>
		/// Sizes tabs according to min and max tab width
		/// </summary>
		MultiRowFixed,

		/// <summary>
		/// Fixes all tabs widths to the maximum tab width required to display all tabs once
		/// </summary>
		MultiRowSizeToFit,

		/// <summary>
		/// Stretches tabs to fill total tab width
		/// In this mode you need to also set the TabsPerRow property.
		/// </summary>
		MultiRowTabsPerRow,
	}
}
