namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Indicates when the tabs should draw their scroll buttons and when they shouldn't.
	/// </summary>
	public enum TabScrollButtons
	{
		/// <summary>
		/// The tabs will never show their scroll buttons.
		/// </summary>
		None					= 0,
		/// <summary>
		/// The tabs will always show their scroll buttons.
		/// </summary>
		Always					= 1,
		/// <summary>
		/// The tabs will show or hide their scroll buttons according to certain circumstances.
		/// </summary>
		Automatic				= 2,		
	}
}
