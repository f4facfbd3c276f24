namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Indicates the tab in the direction of a SelectTab operation
	/// </summary>
	public enum SelectTabDirection 
	{
		/// <summary>
		/// Select first tab visible on UltraTabControl 
		/// </summary>
		FirstVisibleTab = 0,
		/// <summary>
		/// Select first tab visible following the currently selected tab
		/// </summary>
		NextVisibleTab = 1,
		/// <summary>
		/// Select first tab visible preceding the currently selected tab
		/// </summary>
		PreviousVisibleTab = 2,
		/// <summary>
		/// Select last tab visible on UltraTabControl 
		/// </summary>
		LastVisibleTab = 3,
	}
}
