namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// CaptionOrientation enumeration.  Used with UltraControl1.Style.CaptionOrientation property and with
	/// UltraControl1.Tabs[0].Style.CaptionOrientation property to indicate the captions' orientation
	/// of a the middle, optional control element.
	/// </summary>
	public enum CaptionOrientation
	{
		/// <summary>
		/// Use the UltraTabbedMdiManager default orientation.
		/// </summary>
		Default					= 0,
        
		/// <summary>
		/// Captions draw left to right.
		/// </summary>
		Horizontal				= 1, 
        
		/// <summary>
		/// Captions draw left to right, and are rotated +90 degrees.
		/// </summary>
		HorizontalPlus90		= 2, 
        
		/// <summary>
		/// Captions draw right to left.
		/// </summary>
		HorizontalPlus180		= 3, 
		
		/// <summary>
		/// Captions draw left to right, and are rotated +270 degrees (=-90 degrees).
		/// </summary>
		HorizontalPlus270		= 4, 

		/// <summary>
		/// Use the UltraTabbedMdiManager default orientation, and rotate +90 degrees.
		/// </summary>
		DefaultPlus90			= 5,

		/// <summary>
		/// Use the UltraTabbedMdiManager default orientation, and rotate +180 degrees.
		/// </summary>
		DefaultPlus180			= 6,

		/// <summary>
		/// Use the UltraTabbedMdiManager default orientation, and rotate +270 degrees.
		/// </summary>
		DefaultPlus270			= 7,
	}
}
