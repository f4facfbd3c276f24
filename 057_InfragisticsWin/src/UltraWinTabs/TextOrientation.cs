namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// <para class="body">This enum is used to specify the orientation of the text on the UltraTab objects in the
	/// UltraTabControl.
	/// </para>
	/// <p class="body">Use the Tabs.TextOrientation property to specify the orientation for all the Tabs in
	/// the UltraTabControl.
	/// </p>
	/// <p class="body">
	/// Use the <see cref="UltraTab.TextOrientation"/> property to override the orientation on a single
	/// tab.
	/// </p>
	/// </summary>
	public enum TextOrientation
	{
		/// <summary>
		/// Text Direction Set to <see cref="TextOrientation.Horizontal"/>.
		/// </summary>
		Default				= 0,
		/// <summary>
		/// Horitzontal Text Direction.
		/// </summary>
		Horizontal			= 1,
		/// <summary>
		/// Text Direction Rotate 90 Degrees Counter Clockwise.
		/// </summary>
		HorizontalPlus90	= 2,
		/// <summary>
		/// Text Direction Rotated 180 Degrees.
		/// </summary>
		HorizontalPlus180	= 3,
		/// <summary>
		/// Text Direction Rotated 90 Degrees Clockwise.
		/// </summary>
		HorizontalPlus270	= 4, 

		/// <summary>
		/// Text Direction Rotated 90 Degrees Counter Clockwise.
		/// </summary>
		DefaultPlus90		= 5,

		/// <summary>
		/// Text Direction Rotated 180 Degrees.
		/// </summary>
		DefaultPlus180		= 6,
		/// <summary>
		/// Text Direction Rotated 90  Degrees Clockwise
		/// </summary>
		DefaultPlus270		= 7,	// Rotated 90 Clockwise
	}
}
