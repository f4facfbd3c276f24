namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Indicates the direction that an Ultratabcontrol is currently scrolling due to a tab being dragged
	/// </summary>
	public enum DragScrollDirection
	{
		/// <summary> No scrolling </summary>
		None = 0,
		/// <summary> Scroll tabs towards the first one</summary>
		Previous = 1,
		/// <summary> Scroll tabs towards the last one</summary>
		Next = 2,
	}
}
